// The engine's part of the start: on each scene load it creates that scene's objects with the real
// classes of src/ and sets their serialized fields, as shared/SCENES.md describes.
using System;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The engine calls this after each load; a scene name not listed builds nothing, and the menu
    /// and the dead menu share one canvas script.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Menu":
            case "DeadMenu": Make("Canvas", 0, 0, typeof(ButtonManager)); break;
            case "Scene1": Slides<IntroSequenceController>("image1", "image2", "image3", "image4", "image5", "finalImage"); break;
            case "Scene2": Scene2(); break;
            case "Scene3": Scene3(); break;
            case "Scene4": Slides<IntroSequenceController2>("image1", "image2", "image3", "image4", "image5", "image6", "finalImage"); break;
            case "LastScene": Make("Canvas", 0, 0, typeof(LastSceneScript)); break;
        }
    }

    static void Scene2()
    {
        AddCamera(typeof(CameraShake));
        var nave = AddShip(-6);
        var sound = Make("SoundManager", 0, 0, typeof(AudioSource), typeof(SoundManagerController));
        Set(sound.GetComponent<SoundManagerController>(), "startGameplaySound", new AudioClip("start"));
        Make("Cenario", 0, 0, typeof(Rigidbody2D), typeof(MoveScenario));

        // Fragment and meteor are built and then taken out of the scene by Prefab, so they serve
        // only as templates for Instantiate; copies keep the "Meteoro" tag.
        var fragment = Prefab(Make("Fragmento", 0, 0, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(FragmentController)));
        var meteor = Prefab(Make("Meteoro", 0, 0, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(MeteorosController)));
        Circle(meteor, 0.5f, false, "Meteoro");
        meteor.GetComponent<MeteorosController>().fragmentPrefab = new[] { fragment };
        // CanMove is a moving trigger of radius 1 at x 4. The ship, at x -6 with radius 0.5, meets
        // it once the two are less than 1.5 apart.
        var canMove = Make("CanMove", 4, 0, typeof(Rigidbody2D), typeof(CanMoveCollider));
        Circle(canMove, 1, true);
        canMove.GetComponent<CanMoveCollider>().meteoros = new[] { meteor };
        canMove.GetComponent<CanMoveCollider>().spawnPoint = Make("SpawnPoint", 12, 0).transform;

        // RotateTrigger is a trigger of radius 0.5 at (0, 4). OnMid is a solid circle of radius
        // 0.3 at the origin, so the ship touches it within 0.8 of the centre.
        Circle(Make("RotateTrigger", 0, 4, typeof(RotateNave)), 0.5f, true, "RotateTrigger");
        Circle(Make("OnMid", 0, 0, typeof(NaveOnMidScript)), 0.3f, false, "OnMid");
        // The black hole starts far off at x 100 and scrolls with MoveScenario.
        var blackHole = Make("BuracoNegro", 100, 0, typeof(Rigidbody2D), typeof(MoveScenario), typeof(BlackHoleTriggerFade));
        Circle(blackHole, 1, true);
        Set(blackHole.GetComponent<BlackHoleTriggerFade>(), "fadeImage", AddFade());
        blackHole.GetComponent<BlackHoleTriggerFade>().naveController = nave;

        var fadeOut = Make("FadeOut", 0, 0, typeof(RawImage), typeof(FadeOut));
        fadeOut.GetComponent<RawImage>().color = new Color(0, 0, 0, 1);
        Set(fadeOut.GetComponent<FadeOut>(), "fadeImage", fadeOut.GetComponent<RawImage>());
        Make("Timers", 0, 0, typeof(Timers));
    }

    static void Scene3()
    {
        // The ship, and a bare BuracoNegro with only a Transform, both start at the origin, so
        // CameraZoom begins with no distance between them.
        var zoom = AddCamera(typeof(CameraZoom));
        var nave = AddShip(0);
        Set(zoom.GetComponent<CameraZoom>(), "nave", nave.transform);
        Set(zoom.GetComponent<CameraZoom>(), "buracoNegro", Make("BuracoNegro", 0, 0).transform);
        Make("Cenario", 0, 0, typeof(Rigidbody2D), typeof(MoveScenario2));

        // The planet has no body of its own, so only the ship's body gets the pair checked for
        // contact.
        var planet = Make("PlanetaVerde", 8, 0, typeof(GreenPlanet));
        Circle(planet, 1, true);
        Set(planet.GetComponent<GreenPlanet>(), "fadeImage", AddFade());
        planet.GetComponent<GreenPlanet>().naveController = nave;

        var fadeIn = Make("FadeIn", 0, 0, typeof(Image), typeof(FadeOut1));
        fadeIn.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        Set(fadeIn.GetComponent<FadeOut1>(), "image1", fadeIn.GetComponent<Image>());
    }

    /// <summary>
    /// Each name is both the new object's name and a private field of T that receives its Image. A
    /// name with no such field makes GetField give null and Set throw.
    /// </summary>
    static void Slides<T>(params string[] imageFields) where T : Component
    {
        var slides = Make("Slides", 0, 0, typeof(T));
        foreach (string field in imageFields) Set(slides.GetComponent<T>(), field, Make(field, 0, 0, typeof(Image)).GetComponent<Image>());
    }

    // "Main Camera" and the "Virtual Camera" that carries the scene's camera script.
    static GameObject AddCamera(Type cameraScript)
    {
        // The MainCamera tag is what Camera.main looks for.
        Make("Main Camera", 0, 0, typeof(Camera)).tag = "MainCamera";
        var virtualCamera = Make("Virtual Camera", 0, 0, typeof(CinemachineVirtualCamera), typeof(CinemachineBasicMultiChannelPerlin));
        virtualCamera.GetComponent<CinemachineVirtualCamera>().m_Lens.OrthographicSize = 5;
        virtualCamera.AddComponent(cameraScript);
        return virtualCamera;
    }

    static CharacterController AddShip(float x)
    {
        // Program and the tests find the ship by the name "Nave".
        var ship = Make("Nave", x, 0, typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(SpriteRenderer), typeof(CharacterController));
        Circle(ship, 0.5f, false, "Player");
        Set(ship.GetComponent<CharacterController>(), "hitMetoroClips", new[] { new AudioClip("hit1"), new AudioClip("hit2") });
        return ship.GetComponent<CharacterController>();
    }

    static Image AddFade()
    {
        var fade = Make("Fade", 0, 0, typeof(Image));
        fade.SetActive(false);
        fade.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        return fade.GetComponent<Image>();
    }

    /// <summary>
    /// The GameObject constructor adds the Transform and enters the object in the scene list.
    /// Components then attach in the order given, each receiving Awake as it attaches, and z is 0.
    /// </summary>
    static GameObject Make(string name, float x, float y, params Type[] components)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector2(x, y);
        foreach (var type in components) obj.AddComponent(type);
        return obj;
    }

    /// <summary>
    /// The tag argument replaces any tag set before, and a call without one leaves the object
    /// "Untagged".
    /// </summary>
    static void Circle(GameObject obj, float radius, bool trigger, string tag = "Untagged")
    {
        var collider = obj.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        obj.tag = tag;
    }

    static GameObject Prefab(GameObject obj)
    {
        // A removed object is neither updated nor collided, and GameObject.Find no longer sees it,
        // but it keeps its components for Instantiate to copy.
        Engine.Objects.Remove(obj);
        return obj;
    }

    /// <summary>
    /// This reaches only non-public instance fields; public ones such as fragmentPrefab and
    /// meteoros are assigned directly.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
