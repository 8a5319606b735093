// The two scenes, as builders of the root objects that the scripts find by name, tag or
// reference: what the scene files would hold in the editor.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(running.Utils.SCENE_NAME_GATE, BuildGateScene);
        Engine.RegisterScene(running.Utils.SCENE_NAME_MAIN, BuildRunningScene);
    }

    public static void BuildGateScene()
    {
        BuildCommon();
        new GameObject("GateLogic").AddComponent<GateLogic>();
    }

    public static void BuildRunningScene()
    {
        BuildCommon();

        GameObject mainScene = new GameObject("MainScene");
        SceneCore sceneCore = mainScene.AddComponent<SceneCore>();
        sceneCore.Ground = Child(mainScene, "Ground");
        sceneCore.Building = Child(mainScene, "Building");
        sceneCore.Obstacles = Child(mainScene, "Obstacles");
        sceneCore.Props = Child(mainScene, "Props");
        sceneCore.Water = Child(mainScene, "Water");
        sceneCore.Water.AddComponent<SeaControl>();
        sceneCore.Water.AddComponent<UVanimation>();
        sceneCore.materialArray = Materials("Scene", 14);
        // The role's own materials (its prefab's CharacterMatterials), which the track's bend also bends.
        sceneCore.CharacterMaterialArray = new Material[] { Resources.Load("Char/Character0") as Material, Resources.Load("Char/Character1") as Material };

        // The first pieces of the track, before SceneCore spawns the rest ahead of the role.
        for (int i = 0; i < sceneCore.currentNewGroundIndex; i++)
        {
            GameObject piece = Object.Instantiate(Resources.Load("Landscape/" + FirstGround)) as GameObject;
            piece.name = FirstGround;
            piece.transform.parent = sceneCore.Ground.transform;
            piece.transform.position = new Vector3(0, 0, -SceneCore.GroundLength * i);
        }
        // The door the run starts through; SceneCoreBegin opens it.
        GameObject door = Child(sceneCore.Building, "S002");
        Configure(door.AddComponent<Animation>(), "clip.Open=1");
        // The floor from the door, where the role waits at z = MaxSpeed, to the first piece.
        BoxCollider startFloor = Child(sceneCore.Building, "StartFloor").AddComponent<BoxCollider>();
        startFloor.center = new Vector3(0, -0.5f, 30);
        startFloor.size = new Vector3(8, 1, 60);

        GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        // Behind the role in the door, looking down the track (toward negative z).
        camera.transform.position = new Vector3(0, 3, 49);
        camera.transform.rotation = Quaternion.Euler(10, 180, 0);
        camera.AddComponent<CameraControl>();
        camera.AddComponent<SmoothFollow>().enabled = false;
        camera.AddComponent<FocusLookAt>().enabled = false;
        // The image effects are on only while the role accelerates or turns into the titan.
        camera.AddComponent<MotionBlur>().enabled = false;
        camera.AddComponent<FlashEffect>().enabled = false;
        BoxCollider catcher = camera.AddComponent<BoxCollider>();
        catcher.isTrigger = true;
        catcher.size = new Vector3(2, 2, 2);
        Configure(camera.AddComponent<Animation>(), "clip.Start=2", "event.Start=2:OnStartCameraAnimationFinished");

        GameObject mainLogic = new GameObject("MainLogic");
        mainLogic.AddComponent<MainLogic>().MainScene = mainScene;
    }

    /// <summary>The landscape piece that stands on the track when the scene opens.</summary>
    public const string FirstGround = "Ground";

    /// <summary>The UI root with the panel the windows go under, the camera and the sounds.</summary>
    static void BuildCommon()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.tag = "UIRoot";
        uiRoot.layer = LayerMask.NameToLayer("UI");
        Child(uiRoot, "Panel").layer = uiRoot.layer;

        if (GameObject.FindGameObjectWithTag("SoundController") == null)
        {
            GameObject sounds = new GameObject("SoundController");
            sounds.tag = "SoundController";
            SoundController soundController = sounds.AddComponent<SoundController>();
            soundController.soundList = new List<SoundController.SoundSourceItem>();
            SoundController.SoundSourceItem music = new SoundController.SoundSourceItem();
            music.soundName = "background0";
            music.soundType = SoundType.BACKGROUND;
            music.Clip = Resources.Load("Sounds/background0") as AudioClip;
            soundController.soundList.Add(music);
        }
    }

    /// <summary>Gives an engine component the keys a prefab line would give it.</summary>
    static void Configure(Component component, params string[] keys)
    {
        foreach (string key in keys)
        {
            int split = key.IndexOf('=');
            ((IPrefabConfigurable)component).Configure(key.Substring(0, split), key.Substring(split + 1));
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static Material[] Materials(string name, int count)
    {
        Material[] materials = new Material[count];
        for (int i = 0; i < count; i++) materials[i] = new Material(Shader.Find("Diffuse")) { name = name + i };
        return materials;
    }
}
