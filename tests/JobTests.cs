using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules the jobs rest on; each loads its scene as the start does.
public class JobTests
{
    static void Load(string scene)
    {
        // After this one frame the scene's objects exist and have had Awake but not Start, and
        // Time.time is 0.02. Reset also clears axes left by an earlier test.
        Engine.Reset();
        Random.InitState(7);
        Engine.FillScene = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.RunFrame();
    }

    static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static float X(string name) => Find(name).transform.position.x;
    static float Rotation(string name) => Find(name).transform.rotation.eulerAngles.z;
    /// <summary>
    /// The template was taken out of the scene list, so only copies are counted.
    /// </summary>
    static List<GameObject> Meteors() => Engine.Objects.Where(o => o.CompareTag("Meteoro")).ToList();

    static void Keys(float horizontal, float vertical)
    {
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
    }

    static GameObject Meteor(float x, float y) =>
        Object.Instantiate(Get<CanMoveCollider>("CanMove").meteoros[0], new Vector2(x, y), Quaternion.identity);

    [Fact]
    public void MenuButtonsPlayAndQuit()
    {
        Load("Menu");
        // The load is only queued, so a frame must run before Scene changes. Quitting is checked
        // with no frame in between, so it has to happen inside the call.
        GameObject.Find("Canvas").SendMessage("PlayButtonPressed");
        Engine.RunFrame();
        Assert.Equal("Scene1", Engine.Scene);

        foreach (string scene in new[] { "DeadMenu", "LastScene" })
        {
            Load(scene);
            GameObject.Find("Canvas").SendMessage("QuitButtonPressed");
            Assert.True(Engine.HasQuit);
        }
    }

    [Fact]
    public void OpeningSlidesFadeInTurnThenLoadScene2()
    {
        Load("Scene1");
        // The later asserts fall at Time.time 1.14, 2.94 and 4.14 s, and the switch to Scene2 is
        // expected between 24.14 and 24.44 s.
        var images = new[] { "image1", "image2", "image3", "image4", "image5", "finalImage" }.Select(Get<Image>).ToList();
        Engine.RunFrame();
        Assert.All(images.Skip(1), image => Assert.Equal(0, image.color.a));

        Engine.Run(1.1f);
        Assert.Equal(1, images[0].color.a);
        Engine.Run(1.8f);
        Assert.Equal(1, images[0].color.a);
        Engine.Run(1.2f);
        Assert.Equal(0, images[0].color.a);
        Assert.True(images[1].color.a > 0);

        Engine.Run(20);
        Assert.Equal("Scene1", Engine.Scene);
        Engine.Run(0.3f);
        Assert.Equal("Scene2", Engine.Scene);
    }

    [Fact]
    public void ClosingSlidesMoveTheFourthThenLoadLastScene()
    {
        Load("Scene4");
        var image4 = Get<Image>("image4");
        // This brings Time.time to 13.22 s; the switch to LastScene is expected between 28.12 and
        // 28.52 s.
        Engine.Run(13.2f);
        Assert.Equal(1, image4.color.a);
        Assert.Equal(-650, image4.transform.position.x);

        Engine.Run(14.9f);
        Assert.Equal("Scene4", Engine.Scene);
        Engine.Run(0.4f);
        Assert.Equal("LastScene", Engine.Scene);
    }

    [Fact]
    public void SceneStartFadesClearTheirImages()
    {
        Load("Scene2");
        var raw = Get<RawImage>("FadeOut");
        // The asserts fall at 1.02, 2.52 and 4.12 s: still opaque, then half clear, then the image
        // gone.
        Engine.Run(1);
        Assert.Equal(1, raw.color.a);
        Engine.Run(1.5f);
        Assert.Equal(0.5, raw.color.a, 0.02);
        Engine.Run(1.6f);
        // Find would throw if FadeOut itself were gone, so this passes only when the RawImage
        // component alone has been destroyed.
        Assert.Null(Get<RawImage>("FadeOut"));

        Load("Scene3");
        var image = Get<Image>("FadeIn");
        Engine.Run(1);
        // Scene3's fade is already half clear at 1.02 s and fully clear at 2.12 s.
        Assert.Equal(0.5, image.color.a, 0.02);
        Engine.Run(1.1f);
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void GameplaySoundPlaysOnceAtStart()
    {
        Load("Scene2");
        Engine.Run(2);
        // Assert.Single fails on a second "sound start" just as it does on none.
        Assert.Single(Engine.Reports, line => line == "sound start");
    }

    [Fact]
    public void HeldKeysPushTheShipAndAllowMovementGivesSteeringBack()
    {
        // The diagonal pair expects the same speed as the straight one, so the push must have the
        // same size in every direction.
        foreach (var (horizontal, vertical) in new[] { (1f, 0f), (-1f, 1f) })
        {
            Load("Scene2");
            Keys(horizontal, vertical);
            Engine.Run(0.5f);
            // 24 steps of force 8: the first step still has the keys of the frame before.
            Assert.Equal(3.84, Get<Rigidbody2D>("Nave").velocity.magnitude, 0.01);
        }

        var ship = Get<CharacterController>("Nave");
        var body = Get<Rigidbody2D>("Nave");
        // The keys still hold (-1, 1) from the last pass, yet the ship must gain no speed while
        // moving to the centre.
        ship.StartMoveToCenter();
        Engine.Run(0.5f);
        Assert.Equal(0, body.velocity.magnitude);
        ship.AllowMovement();
        Engine.Run(0.5f);
        // The keys were already held, so all 25 steps push: 25 × 8 × 0.02 = 4.
        Assert.Equal(4, body.velocity.magnitude, 0.01);
    }

    [Fact]
    public void ShipSpeedIsCappedAndShrinksWithNoKey()
    {
        Load("Scene2");
        var body = Get<Rigidbody2D>("Nave");
        Keys(1, 0);
        Engine.Run(2);
        // Without a cap, 100 steps of 8 × 0.02 would reach 16.
        Assert.Equal(8, body.velocity.magnitude, 0.001);

        Keys(0, 0);
        // One frame lets the last push of the held key pass, so the next frame alone has to scale
        // the speed by 0.99.
        Engine.RunFrame();
        float before = body.velocity.magnitude;
        Engine.RunFrame();
        Assert.Equal(before * 0.99, body.velocity.magnitude, 0.001);
    }

    [Fact]
    public void SceneryScrollsLeftAndStops()
    {
        Load("Scene2");
        Engine.Run(1);
        // Reaching -2 after 50 frames from x 0 means the scenery moves 2 to the left each second.
        Assert.Equal(-2, X("Cenario"), 0.01);
        // Jumping the public timer to 149.9 puts the stop the test expects within the next 0.2 s.
        Get<MoveScenario>("Cenario").sceneTimer = 149.9f;
        Engine.Run(0.2f);
        float stopped = X("Cenario");
        Engine.Run(1);
        Assert.Equal(stopped, X("Cenario"));

        Load("Scene3");
        // In Scene3 the scenery stays at 0 until at least 4.92 s, is near -5 at 6.02 s, and lies
        // between -77.1 and -77 at 22.02 s.
        Engine.Run(4.9f);
        Assert.Equal(0, X("Cenario"));
        Engine.Run(1.1f);
        Assert.Equal(-5, X("Cenario"), 0.15);
        Engine.Run(16);
        Assert.InRange(X("Cenario"), -77.1, -77);
    }

    [Fact]
    public void MeteorWaveStartsFiveSecondsAfterContactAndRunsFortySeconds()
    {
        Load("Scene2");
        var ship = Get<CharacterController>("Nave");
        var body = Get<Rigidbody2D>("Nave");
        ship.canMove = false;
        // CanMove moves 2 to the left each second from x 4, so it meets the still ship at x -6
        // when they are 1.5 apart, at about 4.25 s; canMove must be back by 4.42 s.
        Engine.Run(1);
        Assert.Equal(2, X("CanMove"), 0.01);
        Engine.Run(3.4f);
        Assert.True(ship.canMove);
        Engine.Run(4.8f);
        // There is no meteor at 9.22 s and one at 9.32 s, about five seconds after the contact
        // near 4.25 s.
        Assert.Empty(Meteors());
        Engine.Run(0.1f);
        var first = Assert.Single(Meteors()).transform.position;
        Assert.Equal(12, first.x, 0.1);
        Assert.InRange(first.y, -5, 5);

        // A second contact while the wave runs queues no second wave.
        body.position = new Vector2(0, -4.5f);
        // Taking the ship away for a frame ends the contact, so putting it back gives a fresh
        // enter message.
        Engine.RunFrame();
        body.position = Find("CanMove").transform.position;
        Engine.RunFrame();

        var seen = new HashSet<GameObject>(Meteors());
        // Every meteor ever seen is counted, because meteors leave the scene once out of view and
        // a plain count would miss them.
        int Spawned(float seconds)
        {
            int before = seen.Count;
            for (int n = (int)Math.Round(seconds / Engine.Step); n > 0; n--)
            {
                Engine.RunFrame();
                seen.UnionWith(Meteors());
            }
            return seen.Count - before;
        }
        Spawned(39.9f);
        // 79 to 81 meteors in 39.9 s is about two a second. Two silent seconds afterwards show
        // that the wave ended and that the second contact queued none.
        Assert.InRange(seen.Count, 79, 81);
        Assert.Equal(0, Spawned(2));

        Get<CanMoveCollider>("CanMove").sceneTimer = 149.9f;
        Engine.Run(0.2f);
        float stopped = X("CanMove");
        Engine.Run(1);
        Assert.Equal(stopped, X("CanMove"));
    }

    [Fact]
    public void MeteorsDriftSpinEitherWayAndGoOnceOutOfView()
    {
        Load("Scene2");
        // Eight copies are placed at x 8, with y from 1.5 to 4.3 in steps of 0.4.
        var meteors = Enumerable.Range(0, 8).Select(i => Meteor(8, 1.5f + 0.4f * i)).ToList();
        Engine.Run(1);
        Assert.All(meteors, m => Assert.Equal(6, m.transform.position.x, 0.01));
        var spins = meteors.Select(m => m.transform.rotation.eulerAngles.z).ToList();
        Assert.All(spins, spin => Assert.InRange(Math.Abs(spin), 50, 200));
        Assert.Contains(spins, spin => spin > 0);
        Assert.Contains(spins, spin => spin < 0);

        // The view reaches 5 × 1920 / 1080 ≈ 8.89 to either side of the camera at 0. Moving at 2 a
        // second from x 6, a meteor passes -8.89 after about 7.44 s, inside the 7.5 s run.
        Engine.Run(7.5f);
        Assert.Empty(meteors.Intersect(Engine.Objects));
    }

    [Fact]
    public void MeteorHittingTheShipShakesBurstsAndSlowsIt()
    {
        Load("Scene2");
        var perlin = Get<CinemachineBasicMultiChannelPerlin>("Virtual Camera");
        // The meteor is placed 1.1 from the ship, just beyond their summed radii of 1, so contact
        // comes once it drifts 0.1 closer.
        var meteor = Meteor(-4.9f, 0);
        Engine.Run(0.1f);
        Assert.DoesNotContain(meteor, Engine.Objects);
        Assert.Equal(5, perlin.m_AmplitudeGain);
        Assert.Contains("animator Nave: Hit", Engine.Reports);
        Assert.Contains(Engine.Reports, line => line == "sound hit1" || line == "sound hit2");
        var fragments = Engine.Objects.Where(o => o.GetComponent<FragmentController>() != null).ToList();
        Assert.Equal(5, fragments.Count);
        Assert.All(fragments, f => Assert.Equal(5, f.GetComponent<Rigidbody2D>().velocity.magnitude, 0.001));

        // Thrust is 4 after a hit: half the push of HeldKeysPushTheShip.
        Keys(1, 0);
        Engine.Run(0.5f);
        Keys(0, 0);
        // 24 pushing steps of 4 × 0.02 give 1.92.
        Assert.Equal(1.92, Get<Rigidbody2D>("Nave").velocity.magnitude, 0.01);
        Assert.All(fragments, f => Assert.InRange(Math.Abs(f.transform.rotation.eulerAngles.z), 25, 110));

        Engine.Run(0.6f);
        Assert.Equal(0, perlin.m_AmplitudeGain);
        Engine.Run(3);
        Assert.Empty(fragments.Intersect(Engine.Objects));
    }

    [Fact]
    public void NewShakeRestartsTheSecond()
    {
        Load("Scene2");
        Engine.RunFrame();
        var shake = Get<CameraShake>("Virtual Camera");
        var perlin = Get<CinemachineBasicMultiChannelPerlin>("Virtual Camera");
        // The second shake comes 0.6 s after the first. A gain still at 5 at 0.9 s after it and
        // back at 0 by 1.1 s means the second shake restarted the timer rather than letting the
        // first end.
        shake.ShakeCamera();
        Engine.Run(0.6f);
        shake.ShakeCamera();
        Engine.Run(0.9f);
        Assert.Equal(5, perlin.m_AmplitudeGain);
        Engine.Run(0.2f);
        Assert.Equal(0, perlin.m_AmplitudeGain);
    }

    [Fact]
    public void The9999thHitLoadsDeadMenu()
    {
        Load("Scene2");
        // Starting from 9997, the test expects the next hit to leave the scene unchanged and the
        // one after that to load DeadMenu.
        typeof(CharacterController).GetField("numMeteoros", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(Get<CharacterController>("Nave"), 9997);
        Meteor(-4.9f, 0);
        Engine.Run(0.2f);
        Assert.Equal("Scene2", Engine.Scene);
        Meteor(-4.9f, 0);
        Engine.Run(0.2f);
        Assert.Equal("DeadMenu", Engine.Scene);
    }

    [Fact]
    public void RotateTriggerSpinsTheShipSixteenSecondsOnce()
    {
        Load("Scene2");
        var body = Get<Rigidbody2D>("Nave");
        // At (0, 3.5) the ship is 0.5 from RotateTrigger, inside their summed radii of 1.
        body.position = new Vector2(0, 3.5f);
        Engine.RunFrame();
        Assert.Contains("StartRotation", Engine.Reports);
        Engine.Run(1);
        Assert.Equal(183.6, Rotation("Nave"), 0.1);

        body.position = new Vector2(0, -3);
        Engine.RunFrame();
        body.position = new Vector2(0, 3.5f);
        Engine.RunFrame();
        Assert.Equal(2, Engine.Reports.Count(line => line == "StartRotation"));
        // Two frames later the angle is 53 × 3.6 = 190.8: the second entry is logged, yet the spin
        // goes on without restarting.
        Assert.Equal(190.8, Rotation("Nave"), 0.1);

        // Counted from the frame the spin began, it must end between 15.86 and 16.06 s, back at 0.
        Engine.Run(14.8f);
        Assert.NotEqual(0, Rotation("Nave"));
        Engine.Run(0.2f);
        Assert.Equal(0, Rotation("Nave"));
    }

    [Fact]
    public void BlackHolePullsTheShipToTheCentreFadesAndLoadsScene3()
    {
        Load("Scene2");
        Engine.RunFrame();
        var ship = Get<CharacterController>("Nave");
        var body = Get<Rigidbody2D>("Nave");
        var hole = Find("BuracoNegro").transform;
        var fade = Find("Fade");
        // The hole at -4.6 and the ship at -6 are 1.4 apart, inside their summed radii of 1.5, so
        // contact comes on the next frame even with the keys held.
        hole.position = new Vector2(-4.6f, 0);
        Keys(1, 0);
        Engine.Run(0.5f);
        Assert.False(ship.canMove);
        Assert.Equal(0, body.velocity.magnitude);
        // Each of the 25 frames scales x by 0.99 toward the centre at 0.
        Assert.Equal(-6 * Math.Pow(0.99, 25), body.position.x, 0.05);
        Assert.True(fade.activeSelf);
        float alpha = fade.GetComponent<Image>().color.a;
        Assert.Equal(0.5, alpha, 0.03);

        // A second contact changes nothing; touching OnMid eases the ship once more.
        hole.position = new Vector2(50, 0);
        Engine.RunFrame();
        // At -0.78 the ship is within 0.8 of OnMid, and the hole placed on it gives a second
        // contact, so one frame applies 0.99 twice.
        body.position = new Vector2(-0.78f, 0);
        hole.position = body.position;
        Engine.RunFrame();
        Assert.Equal(-0.78 * 0.99 * 0.99, body.position.x, 0.001);
        Engine.Run(0.1f);
        Assert.True(fade.GetComponent<Image>().color.a > alpha + 0.1);

        Engine.Run(0.46f);
        Assert.False(ship.canMove);
        Assert.Equal("Scene2", Engine.Scene);
        // Counted from the first contact on frame 3, the load falls between 1.08 and 1.18 s after
        // it.
        Engine.Run(0.1f);
        Assert.True(ship.canMove);
        Assert.Equal("Scene3", Engine.Scene);
    }

    [Fact]
    public void GreenPlanetFadesLoadsScene4AndRemovesTheController()
    {
        Load("Scene3");
        var ship = Find("Nave");
        var controller = ship.GetComponent<CharacterController>();
        Keys(1, 0);
        // The fade must be on by 1.52 s and Scene4 loaded by 2.62 s.
        Engine.Run(1.5f);
        Assert.False(controller.canMove);
        Assert.True(Find("Fade").activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("Scene4", Engine.Scene);
        Assert.True(controller.canMove);
        Assert.Null(ship.GetComponent<CharacterController>());
    }

    [Fact]
    public void CameraZoomEasesTowardTheShipsDistance()
    {
        Load("Scene3");
        var camera = Get<CinemachineVirtualCamera>("Virtual Camera");
        Engine.Run(3);
        // With the ship and the hole both at the origin, the lens settles at 2.
        Assert.Equal(2, camera.m_Lens.OrthographicSize, 0.01);

        Get<Rigidbody2D>("Nave").position = new Vector2(0, 5);
        float before = camera.m_Lens.OrthographicSize;
        Engine.RunFrame();
        // One frame moves the size 6% of the way toward 4.1, the size the test expects for a
        // distance of 5.
        Assert.Equal(before + (4.1 - before) * 0.06, camera.m_Lens.OrthographicSize, 0.001);
    }

    [Fact]
    public void TimersCountDownPastZero()
    {
        Load("Scene2");
        Engine.Run(31);
        // After 31 s the values fit timers that start at 30 and 60 and fall by one each second,
        // with timer1 going on below zero.
        Assert.Equal(-1, Get<Timers>("Timers").timer1, 0.05);
        Assert.Equal(29, Get<Timers>("Timers").timer2, 0.05);
    }
}
