using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Map1-Map12 share this layout (world units; ground top at y = 0; the player is 1 x 2 and
        /// stands at y = 1; walking speed 6/s; a jump clears about 4 units up and 6 across):
        ///   ground x -10..120 (tag Block, layer 8; a 1-unit tile at x=78 under the Laser), walls at x = -10.5 and 120.5;
        ///   checkpoints CheckPoint1-3 at (0,3), (46,3), (82,3), their spawn points (Point1-3) at (0,1), (46,1), (82,1);
        ///   x=8 Spikes (Dead) and x=16 Spikes_No (Dead_No), 1 x 0.6 on the ground: jump;
        ///   x=24 Saw_Rotate (touch zone 2 x 2, blade Dead_No): jump;
        ///   x=32 Saw_Control, a saw running 31.6..32.4 (touch zone 2 x 2): jump;
        ///   x=40 Ta_Dap crusher (touch zone 2 x 2; blade drops from y=7 to 0.5): jump over the zone or wait it out;
        ///   x=56 laser Turret at y=5 (sees 5 units, fires after 2 s of sight): keep walking;
        ///   x=66 Laze_Rotate at y=5.5 (4 beams, 3 long): walk under it, do not jump;
        ///   x=74 Laze_Chot latch switching off the Laser at x=78 (vertical beam from y=6, kills);
        ///   x=84.5 Shield (DisBullet, y 0..6) stopping the saws of Shot_Saw at (100,3.5), which fires left at head height
        ///   of a jump while the player is within 16: walk under them, do not jump;
        ///   x=102 Box_Dis_Trap carried between y=12 and y=16 by Trap_Mover; its child shows inside Box_Enb_Trap at y=16;
        ///   x=112 PointWin (the goal); DisObj at (3,4) hides after 0.1 s.
        /// </summary>
        static void BuildMap()
        {
            Services();
            var cam = MainCamera().gameObject;
            cam.transform.position = new Vector3(0, 3, -10);
            cam.AddComponent<ProCamera2D>();
            cam.AddComponent<ProCamera2DRails>();

            var mm = Obj("ManagerMaths").AddComponent<ManagerMaths>();
            mm.trans_CheckPoint = Obj("trans_CheckPoint", mm).transform;
            foreach (var x in new[] { 0f, 46f, 82f })
            {
                int n = mm.trans_CheckPoint.childCount + 1;
                var pt = Obj("Point" + n, Obj("CheckPoint" + n, mm.trans_CheckPoint, x, 3), 0, -2);
                Box(pt, 1, 2);
                pt.AddComponent<CheckPoint>().obj_Green = Obj("obj_Green", pt);
            }
            Fill(mm);
            Shot(mm.obj_Shot_Laze, 12);
            Shot(mm.obj_Shot_Saw, 6);
            mm.eff_Blood.AddComponent<DisObjTime>().timeDelay = 1;
            mm.eff_Blood.SetActive(false);

            // The level's canvas follows the camera, so its markers are in camera-relative units
            // (screen pixel = 960 + 108 x, 540 + 108 y).
            var mc = Obj("Canvas", cam).AddComponent<ManagerCanvas>();
            mc.clock = Fill(Obj("Clock", mc, 0, 4).AddComponent<Clock>());
            mc.obj_Clock = mc.clock.gameObject;
            mc.dTimeLevel = ScriptableObject.CreateInstance<DTimeLevel>();
            mc.dTimeLevel.name = "DTimeLevel";
            mc.dTimeLevel.list_Time = Enumerable.Repeat(20, 12).ToList();
            Fill(mc);
            Off(mc.clock, "obj_BgSort9 obj_BgSort99 obj_BgSort999 obj_BgSort9999 obj_BgSort99999 obj_BgSort999999");
            Under(mc.obj_Panel_Pause, mc, "btn_Menu btn_Reload btn_Continue");
            Btn(mc.obj_Panel_Pause, "btn_Home", mc.LoadHome);
            Under(mc.obj_Revival, mc, "btn_OK_Revival");
            Under(mc.obj_Enough_Stamina, mc, "btn_Exit_Enough btn_Free_Video btn_Get_Shop text_Stamina");
            Under(mc.obj_Panel_RateMe, mc, "btn_RateMe btn_RateMe_Exit");
            Under(mc.obj_Panel_Win, mc, "text_Clock_MiniSecond_Win text_Clock_Second_Win obj_Win_Play trans_Bg_Contain obj_Star1 obj_Star2 obj_Star3");
            Under(mc.obj_Win_Play, mc, "btn_Next_Level anim_Play_Small");
            for (int i = 1; i <= 12; i++) Obj("Bg" + i, mc.trans_Bg_Contain).SetActive(false);
            Under(mc.obj_Btn_Pause, mc, "btn_Pause");
            Under(mc.btn_Sound, mc, "off_Sound");
            Under(mc.btn_Music, mc, "off_Music");
            // The sound box (touches inside it do not move the player): camera-relative x 5..9, y 3..6,
            // i.e. screen x 1500..1932, y 864..1188.
            mc.transSound_Lerp.localPosition = new Vector3(5, 4, 0);
            mc.transSound_Right.localPosition = new Vector3(9, 4, 0);
            mc.transSound_Up.localPosition = new Vector3(7, 6, 0);
            mc.transSound_Down.localPosition = new Vector3(7, 3, 0);
            mc.btn_Sound.transform.localPosition = new Vector3(6, 4.5f, 0);
            mc.btn_Music.transform.localPosition = new Vector3(8, 4.5f, 0);
            mc.obj_Fade.AddComponent<Fade>();
            Events(mc.obj_Fade, (null, 0.5f, "LoadMenu"));
            mc.obj_Chest_Canvas = Shop(mc.obj_Shop);
            // JoyMove at camera-relative x = -6 (screen x 312): touches left of it walk left, right of it walk right.
            Fill(Obj("JoyMove", mc.obj_Control, -6, -3).AddComponent<JoyMove>());
            var jump = Btn(mc.obj_Control, "btn_Jump");
            jump.transform.localPosition = new Vector3(6, -3, 0);
            Off(mc, "lock_Control obj_Fade obj_Revival obj_Panel_Pause obj_Enough_Stamina obj_Shop obj_Panel_RateMe obj_Panel_Win"
                + " obj_Win_Play obj_Star1 obj_Star2 obj_Star3 off_Sound off_Music");

            var p = Obj("Player", null, 0, 1);
            p.tag = "Player";
            p.layer = PlayerLayer;
            var pl = p.AddComponent<Player>();
            pl.grounder = Obj("grounder", p, 0, -1).transform;
            pl.rb = Body(p, 3);
            Box(p, 1, 2, false);
            pl.animPlayer = p.AddComponent<Animator>();
            pl.transBodyPlayer = Obj("Body", p).transform;
            pl.transBodyPlayer.gameObject.AddComponent<BodyPlayer>();
            pl.pointLaze = Obj("pointLaze", p, 0, 0.5f).transform;
            pl.radius = 0.2f;
            pl.ground = 1 << GroundLayer;
            pl.speedDefault = 6;
            pl.jumpVelocity = 10;
            for (int i = 1; i <= 3; i++) pl.obj_Ragdoll_Start.Add(Ragdoll(mm, i));
            Fill(pl);
            pl.eff_Blood.SetActive(false);
            jump.onClick.AddListener(() => pl.JumpPlayer());

            // The ground is laid in tiles where a laser beam ends, since a beam is measured to the block it hits.
            Block("Ground", 33.75f, -0.5f, 87.5f, 1);
            Block("Ground_Tile", 78, -0.5f, 1, 1);
            Block("Ground2", 99.25f, -0.5f, 41.5f, 1);
            Block("Wall_Left", -10.5f, 5, 1, 12);
            Block("Wall_Right", 120.5f, 5, 1, 12);
            Tagged("Spikes", null, 8, 0.3f, 1, 0.6f, "Dead");
            Tagged("Spikes_No", null, 16, 0.3f, 1, 0.6f, "Dead_No");

            var sr = Obj("Saw_Rotate", null, 24, 1);
            Box(sr, 2, 2);
            var anim = sr.AddComponent<Animator>();
            var srs = sr.AddComponent<Saw_Rotate>();
            srs.anim = anim;
            var light = Obj("Light", sr);
            light.AddComponent<Animator>();
            srs.obj_Green = Obj("obj_Green", light);
            Tagged("Saw", sr, 0, -0.2f, 1.2f, 1.2f, "Dead_No");

            var sc = Mover("Saw_Control", 32, 1, new Vector2(-0.4f, -0.3f), new Vector2(0.4f, -0.3f), 1);
            Box(sc.gameObject, 2, 2);
            sc.trans_Saw = Tagged("Saw", sc, -0.4f, -0.3f, 1, 1, "Dead_No").transform;
            Fill(sc).obj_Green.SetActive(false);

            var td = Obj("Ta_Dap", null, 40, 1);
            Box(td, 2, 2);
            var tds = td.AddComponent<Ta_Dap>();
            tds.point1 = Obj("point1", td, 0, 6).transform;
            tds.point2 = Obj("point2", td, 0, -0.5f).transform;
            tds.trans_Ta_Dap = Tagged("Crusher", td, 0, 6, 2, 1, "Dead_No").transform;
            tds.speedDown = 6;
            Fill(tds);

            var tur = Obj("Turret", null, 56, 5);
            var fov = tur.AddComponent<FieldOfView>();
            fov.viewRadius = 5;
            fov.viewAngle = 360;
            fov.targetMask = 1 << PlayerLayer;
            fov.obstacleMask = 1 << GroundLayer;
            var sl = tur.AddComponent<Shot_Laze>();
            sl.fieldOfView = fov;
            sl.pointBullet = Obj("pointBullet", tur, 0.5f, 0).transform;
            sl.pointBullet.localRotation = Quaternion.Euler(0, 0, -90);
            sl.laze = Laser("Beam", tur, 0, 0, 0, 20, false, false);
            Fill(sl);

            var lr = Obj("Laze_Rotate", null, 66, 5.5f).AddComponent<Laze_Rotate>();
            lr.speed = 60;
            for (int i = 0; i < 4; i++)
                typeof(Laze_Rotate).GetField("obj_Laze" + (i + 1)).SetValue(lr, Laser("Laze" + (i + 1), lr, 0, 0, 90 * i, 3, true, true).gameObject);

            var laser = Laser("Laser", null, 78, 6, -90, 8, false, true);
            var latch = Obj("Laze_Chot", null, 74, 1);
            Box(latch, 1, 2);
            latch.AddComponent<Laze_Chot>().obj_Laze = laser.gameObject;
            Tagged("Shield", null, 84.5f, 3, 0.5f, 6, "DisBullet");

            var ss = Obj("Shot_Saw", null, 100, 3.5f).AddComponent<Shot_Saw>();
            ss.timeDelay = 2;
            ss.dis_Check = 16;
            ss.dis_Check_Y = 5;
            ss.point_Shot = Obj("point_Shot", ss, -0.8f, 0).transform;
            ss.point_Shot.localRotation = Quaternion.Euler(0, 0, 90);

            Box(Obj("Box_Enb_Trap", null, 102, 16), 2, 2).gameObject.AddComponent<Box_Enb_Trap>();
            var tm = Mover("Trap_Mover", 102, 0, new Vector2(0, 12), new Vector2(0, 16), 2);
            var box = Obj("Box_Dis_Trap", tm, 0, 12);
            Box(box, 1, 1);
            Body(box, 0);
            box.AddComponent<Box_Dis_Trap>();
            Obj("Trap", box);
            tm.trans_Saw = box.transform;
            Fill(tm);

            Obj("DisObj", null, 3, 4).AddComponent<DisObj>();
            var goal = Obj("PointWin", null, 112, 1.5f);
            Box(goal, 1, 3);
            var pw = goal.AddComponent<PointWin>();
            pw.anim = goal.AddComponent<Animator>();
            Fill(pw);
            Off(pw, "obj_Ex obj_Red");
            Obj("Cmh").AddComponent<Cmh>().snap = Snap;
        }

        static void Block(string name, float x, float y, float w, float h)
        {
            var g = Obj(name, null, x, y);
            g.tag = "Block";
            g.layer = GroundLayer;
            Box(g, w, h, false);
        }

        static GameObject Tagged(string name, object parent, float x, float y, float w, float h, string tag)
        {
            var g = Obj(name, parent, x, y);
            g.tag = tag;
            Box(g, w, h);
            return g;
        }

        /// <summary>A Saw_Control moving back and forth between two points (relative to it).</summary>
        static Saw_Control Mover(string name, float x, float y, Vector2 a, Vector2 b, float speed)
        {
            var s = Obj(name, null, x, y).AddComponent<Saw_Control>();
            s.trans_Point = Obj("trans_Point", s).transform;
            Obj("P1", s.trans_Point, a.x, a.y);
            Obj("P2", s.trans_Point, b.x, b.y);
            s.isNotCircle = true;
            s.speed_Default = speed;
            return s;
        }

        /// <summary>A beam along its local x (angle in degrees), stopped by the ground and the player.</summary>
        static Laze Laser(string name, object parent, float x, float y, float angle, float length, bool rotating, bool kills)
        {
            var g = Obj(name, parent, x, y);
            g.transform.localRotation = Quaternion.Euler(0, 0, angle);
            var l = g.AddComponent<Laze>();
            l.lr = g.AddComponent<LineRenderer>();
            l.lr.positionCount = 2;
            l.target = Obj("target", g, length, 0).transform;
            l.layerMask = (1 << GroundLayer) | (1 << PlayerLayer);
            l.isLaze_Rotate = rotating;
            l.isDie = kills;
            return l;
        }

        /// <summary>A shot prefab (inactive): moves along its up axis, kills, vanishes on blocks and DisBullet.</summary>
        static void Shot(GameObject g, float speed)
        {
            g.tag = "Dead";
            Box(g, 0.6f, 0.6f);
            Body(g, 0);
            g.AddComponent<MoveForward>().force = speed;
            g.AddComponent<Trigger_Trap>().isDis = true;
            Obj("art", g);
            g.SetActive(false);
        }

        static GameObject Ragdoll(Component parent, int i)
        {
            var g = Obj("Ragdoll" + i, parent);
            Box(g, 0.6f, 0.6f, false);
            var r = g.AddComponent<Ragdoll_Player>();
            r.rb = Body(g, 1);
            r.list_Force_Light = new List<Vector2> { new(-2, 4), new(2, 4), new(-1, 6), new(1, 6) };
            r.list_Force_Strong = r.list_Force_Light.Select(v => v * 2).ToList();
            r.isStrong = i == 3;
            Obj("art", g);
            g.SetActive(false);
            return g;
        }
    }
}
