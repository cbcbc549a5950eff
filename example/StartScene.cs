/*
 * Builds the start scene's objects in one pass: a Canvas holding ManagerStart, whose panels
 * receive the map-select rooms, the ending menu with its Tutorial and hero effects, the intro and
 * the shop, with components wired to each other along the way. Some name lists are resolved with
 * GetField, so their words must match public fields exactly. Objects are made and assigned first,
 * then the Fill calls and the Under calls run, and the Off calls come last.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Start: the start panel, the map select (btn1-btn4 and ManagerMenu's 12 rooms), the ending
        /// menu with Tutorial, the intro, the shop and the checkpoint panel, all under "Canvas".
        /// </summary>
        static void BuildStart()
        {
            Services();
            Obj("Cmh").AddComponent<Cmh>().snap = Snap;
            var canvas = Obj("Canvas");
            var ms = canvas.AddComponent<ManagerStart>();
            ms.dControlData = Data;
            // Each name must be a public instance field of ManagerStart, spelled exactly, because
            // GetField returns null for any other name and SetValue on null throws a
            // NullReferenceException.
            foreach (var p in "obj_Panel_Start obj_Panel_Menu_Select obj_Panel_Menu obj_Panel_Intro obj_Panel_Shop pannel_Last_Check_Point obj_FadeMenu".Split(' '))
                typeof(ManagerStart).GetField(p).SetValue(ms, Obj(p, canvas));

            // The start button: its animator appears (Sound_Appear) and, after "Out", ends (EndKey).
            ms.btn_Menu = Btn(ms.obj_Panel_Start, "btn_Menu");
            ms.btn_Menu.gameObject.AddComponent<Btn_Start>();
            ms.anim = Events(ms.btn_Menu.gameObject, (null, 0.2f, "Sound_Appear"), ("Out", 0.5f, "EndKey"));
            ms.obj_FadeMenu.AddComponent<FadeMenu>();
            ms.anim_FadeMenu = Events(ms.obj_FadeMenu, (null, 0.5f, "InMenu"), (null, 1f, "DisEnb"));

            // Map select: ManagerMenu's rooms as Set_Info reads them:
            // RoomN { info { time { text_Second, dot, text_MiniSecond, stars { star0..star3 } }, text_Room }, normal, done }
            var sel = ms.obj_Panel_Menu_Select;
            ms.scrollSnapRect = Obj("scrollSnapRect", sel).AddComponent<ScrollSnapRect>();
            var rooms = Obj("trans_Btn", ms.scrollSnapRect);
            ms.scrollSnapRect.gameObject.AddComponent<ManagerMenu>().trans_Btn = rooms.transform;
            for (int n = 1; n <= 12; n++)
            {
                var r = Btn(rooms, "Room" + n);
                var info = Obj("info", r);
                var time = Obj("time", info);
                Txt(time, "text_Second");
                Obj("dot", time);
                Txt(time, "text_MiniSecond");
                var stars = Obj("stars", time);
                for (int k = 0; k < 4; k++) Obj("star" + k, stars).SetActive(false);
                // time is hidden only after its children exist, and done is hidden while normal
                // stays on, so every room starts with normal showing and time and done hidden.
                time.SetActive(false);
                Txt(info, "text_Room");
                Obj("normal", r);
                Obj("done", r).SetActive(false);
            }

            // The ending menu (obj_Panel_Menu): Tutorial, disabled until Check_Tutorial enables it.
            var menu = ms.obj_Panel_Menu;
            var tu = ms.tutorial = Obj("Tutorial", menu).AddComponent<Tutorial>();
            tu.enabled = false;
            Events(tu.gameObject, (null, 0.1f, "Set_T_99"));
            var hero = tu.HeroUI = Obj("HeroUI", menu);
            // ManagerStart and Tutorial hold the same Hero_UI instance, so a change made through
            // either one is seen by both.
            ms.hero_UI = tu.hero_UI = hero.AddComponent<Hero_UI>();
            tu.animPlayer = hero.AddComponent<Animator>();
            var end = tu.HeroUI_Complete = Obj("HeroUI_Complete", menu);
            end.AddComponent<Body_Hero_End>().obj_Hero_Normal = hero;
            var bh = ms.body_HeroUI = end.AddComponent<Body_HeroUI>();
            // Five list names times three gives fifteen hidden objects. For Eff2_1 they are
            // Eff2_1_1, Eff2_1_2 and Eff2_1_3, and the cast requires what F returns for the name
            // to be a List<GameObject>.
            foreach (var l in new[] { "Eff1", "Eff2_1", "Eff2_2", "Eff2_3", "Eff3" })
                for (int k = 1; k <= 3; k++)
                {
                    var e = Obj(l + "_" + k, end);
                    e.SetActive(false);
                    ((List<GameObject>)F(bh, l)).Add(e);
                }
            ms.anim_Hero_Complete = tu.anim_Hero_Complete = Events(end,
                ("g2", 0.3f, "Exposion_Sound"), ("g2", 0.6f, "Set_Eff1"),
                ("g3", 0.3f, "Exposion_Electric"), ("g3", 0.6f, "Sound_Thank"), ("g3", 1f, "Set_Eff2_1"),
                ("g4", 0.3f, "Sound"), ("g4", 0.6f, "Set_Eff3"));
            ms.rend = tu.rend = Obj("obj_Binh_Anim", menu).AddComponent<MeshRenderer>();
            tu.obj_Binh_Anim = ms.rend.gameObject;
            ms.obj_Text_Fly = tu.obj_fly_Text = Obj("obj_fly_Text", menu);
            ms.obj_Btn_RateMe = tu.obj_Btn_Rate = Obj("obj_Btn_RateMe", menu);
            ms.btn_Back_Menu = Btn(menu, "btn_Back_Menu");
            tu.btn_BackMenu = ms.btn_Back_Menu.gameObject;
            // The handler reads ManagerStart.Instance at click time instead of capturing ms, so it
            // calls whichever instance is current then.
            tu.btn_PlayMenu = Btn(menu, "btn_PlayMenu", () => ManagerStart.Instance.Play_Level()).gameObject;
            tu.fade_Complete = Obj("fade_Complete", menu);
            tu.fade_Complete.AddComponent<FadeComplete>();
            Events(tu.fade_Complete, (null, 1f, "Set_Dis"));

            // The intro (first menu entry): EndKey 5 s after it opens; its clock and play buttons.
            var intro = ms.obj_Panel_Intro;
            intro.AddComponent<Intro>();
            Events(intro, (null, 5f, "EndKey"));
            var rag = Obj("Ragdoll", intro, 0, 2);
            var ri = rag.AddComponent<Ragdoll_Intro>();
            ri.rb = Body(rag, 1);
            ri.list_Force_Light = new Vector2(2, 6);
            // These handlers are Tutorial's own methods, and they still run while tu is disabled,
            // because enabled only stops Unity's per-frame messages.
            tu.btnClock = Btn(intro, "btnClock", tu.Set_Btn_Choose);
            tu.btnPlayTutorial = Btn(intro, "btnPlayTutorial", tu.Set_Btn_Play);
            foreach (var f in "obj_LockPlayMenu obj_Arrow_Clock obj_Selected_Clock obj_Play obj_Arrow_Play".Split(' '))
                typeof(Tutorial).GetField(f).SetValue(tu, Obj(f, intro));

            ms.obj_Chest_Canvas = Shop(ms.obj_Panel_Shop);

            // tu.obj_Menu_Normal and the btn1 to btn4 fields read below are not assigned earlier
            // in this method, so these Fill calls stay ahead of the Under calls.
            Fill(tu);
            Fill(ms);
            Under(tu.obj_fly_Text, tu, "text0 text1 text2 text3 text4 text5 text6 text7 text8 text99 text10 text9 canvasGroup_N1");
            Under(tu.obj_Menu_Normal, tu, "text_99_Normal");
            Under(ms.obj_Panel_Start, ms, "btn_Shop text_Stamina_Start btn_LeaderBroad btn_Facebook btn_Rating_Start");
            Under(sel, ms, "btn1 btn2 btn3 btn4 btn_PlayMenu btn_Back_Menu_Select btn_Shop_Info btn_Rating_Menu text_All_Room obj_Dot_All_Time obj_Dot"
                + " text_Room1 text_Room2 text_Room3 text_Room4 text_Room5 text_Room6 text_Room7 text_Room8");
            for (int i = 1; i <= 4; i++)
            {
                // For i = 1 the names are selected1 point_Map1 obj_Eff1 obj_Destroy1 obj_Normal1.
                // From i = 2 on, obj_Lock{i} is added, so map 1 gets no lock object.
                Under(F(ms, "btn" + i), ms, $"selected{i} point_Map{i} obj_Eff{i} obj_Destroy{i} obj_Normal{i}" + (i > 1 ? $" obj_Lock{i}" : ""));
                // selected{i} joins these lists only when i > 1, so selected1 is the one selected
                // object that is not passed to Off, for both ms and tu.
                Off(ms, $"obj_Eff{i} obj_Destroy{i}" + (i > 1 ? $" selected{i}" : ""));
                Off(tu, $"obj_Eff{i} obj_Destroy{i}" + (i > 1 ? $" selected{i}" : ""));
            }
            Under(ms.pannel_Last_Check_Point, ms, "btn_CheckPoin_Ok btn_CheckPoin_Exit obj_Stamina obj_Video");
            Under(menu, ms, "obj_Back obj_Text_Finish obj_Bg_Complete");
            // Of the seven panels fetched at the start, obj_Panel_Start is the only one not passed
            // to Off here.
            Off(ms, "obj_Panel_Menu_Select obj_Panel_Menu obj_Panel_Intro obj_Panel_Shop pannel_Last_Check_Point obj_FadeMenu"
                + " text_All_Room obj_Text_Finish obj_Bg_Complete obj_Btn_RateMe obj_Text_Fly obj_Video");
            Off(tu, "obj_Binh_Anim lock_Panel HeroUI_Complete fade_Complete eff_Binh_Befoce obj_Love obj_Menu_Complete arrow_Menu"
                + " obj_Selected_Clock obj_Play obj_Arrow_Play eff_Boring eff_Angry eff_Like eff_Clock_Destroy eff_Binh obj_Binh_Vo obj_Destroy_Clock");
        }
    }
}
