/*
 * Runs two end-to-end scenarios through the shared Play base. One turns on Scenes.Snap, points the
 * Cmh component at a fresh temp folder and checks the files written during a 2.1 second wait. The
 * other drives the SpineExamples scene with touch and tap commands and checks positions, bone
 * offsets and log lines.
 */
using System.IO;
using System.Linq;
using Example;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class OtherTests : Play
{
    [Fact]
    public void Snap_writes_a_numbered_blank_png_every_timeDelay_seconds()
    {
        // The GUID name keeps runs apart. The folder is deleted before the asserts, so an assert
        // that fails does not leave it behind.
        string folder = Path.Combine(Path.GetTempPath(), "shots-" + System.Guid.NewGuid().ToString("N"));
        Scenes.Snap = true;
        Do("load Start");
        Get<Cmh>("Cmh").folder = folder;
        Directory.CreateDirectory(folder);
        Do("wait 2.1");
        // Sorting by path puts the lowest-numbered shot first; its first four bytes must match the
        // start of the PNG signature.
        string[] shots = Directory.GetFiles(folder).OrderBy(f => f).ToArray();
        byte[] png = File.ReadAllBytes(shots[0]);
        Directory.Delete(folder, true);
        Assert.Equal(2, shots.Length);
        Assert.Matches(@"\d{4} shot\.png$", shots[0]);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
    }

    [Fact]
    public void Spine_examples_drag_equip_follow_the_pointer_and_look_up_transitions()
    {
        Do("load SpineExamples");
        Vector3 start = Find("Draggable").transform.position;
        // A drag from screen point 960,540 to 1176,648 (216 by 108 pixels) must move Draggable by
        // exactly 2 by 1 world units.
        Do("touch 960 540", "touch 1176 648", "wait 0.1", "touch up");
        Assert.Equal(start + new Vector3(2, 1, 0), Find("Draggable").transform.position);

        Do("tap EquipButton");
        Assert.Contains("[equip] Goggles: goggles", Log.ToString());

        // The pointer is at world (2, 1); the skeletons stand at x = 4 and x = -4 (flipped).
        Do("touch 1176 648", "wait 0.1");
        var bone = Get<SkeletonAnimation>("Spineboy").Skeleton.FindBone("crosshair");
        var flipped = Get<SkeletonAnimation>("Spineboy_Flipped").Skeleton.FindBone("crosshair");
        Assert.Equal((-2f, 1f), (bone.X, bone.Y));
        Assert.Equal((-6f, 1f), (flipped.X, flipped.Y));

        Assert.Contains("[transition] idle->run: idle-to-run", Log.ToString());
        Assert.Contains("[transition] idle->jump: none", Log.ToString());
    }
}
