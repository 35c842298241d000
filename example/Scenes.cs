// The game's three scenes, built in code with the objects that their scripts look up, wired as
// the scenes were. Art and sounds are blank placeholders with names.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
    public static void Register() {
        LayerMask.layers = new() { "Default", "Character" };
        SceneManager.scenes["MainMenu"] = Menu;
        SceneManager.scenes["THEscene"] = Match;
        SceneManager.scenes["SlideShow_Ending"] = Ending;
    }

    static void Menu() {
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.audioSource = menu.gameObject.AddComponent<AudioSource>();
        menu.selectSfxs = new[] { Clip("select1", 0.3f), Clip("select2", 0.3f), Clip("select3", 0.3f) };
        menu.mainPanel = Panel("MainPanel");
        menu.creditsPanel = Panel("CreditsPanel");
        menu.creditsText = UI("CreditsText", menu.creditsPanel).AddComponent<Text>();
        menu.optionPanel = Panel("OptionsPanel");
        menu.cat = UI("Cat", menu.mainPanel);
        menu.cat.transform.position = new(300, 200, 0);
        menu.playButton = Button("Play", menu.mainPanel, menu.Play);
        Button("Options", menu.mainPanel, menu.OpenOptions);
        Button("Credits", menu.mainPanel, menu.OpenCredits);
        Button("Quit", menu.mainPanel, menu.Quit);
        menu.exitCreditsButton = Button("ExitCredits", menu.creditsPanel, menu.CloseCredits);
        menu.exitOptionButton = Button("ExitOptions", menu.optionPanel, menu.CloseOptions);
        menu.creditsPanel.SetActive(false);
        menu.optionPanel.SetActive(false);
        new GameObject("EventSystem").AddComponent<EventSystem>().firstSelectedGameObject = menu.playButton;
    }

    static void Match() {
        var floor = new GameObject("Floor");
        floor.transform.position = new(0, -0.5f, 0);
        floor.AddComponent<BoxCollider>().size = new(60, 1, 60);
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var pickup = Body("Pickup", prefabs, 0.5f, 2, true).AddComponent<CatComponent_Trigger>();
        pickup.catRigidbody = pickup.GetComponent<Rigidbody>();
        pickup.catRigidbody.mass = 0.2f;
        pickup.catCollider = pickup.GetComponent<Collider>();
        pickup.weaponSpriteRenderer = pickup.gameObject.AddComponent<SpriteRenderer>();
        pickup.weaponSpriteRenderer.enabled = false;
        pickup.gameObject.AddComponent<AudioSource>().clip = Clip("drop", 0.3f);
        pickup.hairCannon = Child("hairCannon", pickup.gameObject);
        pickup.superGattigator = Child("superGattigator", pickup.gameObject);
        pickup.dryFoodzy = Child("dryFoodzy", pickup.gameObject);
        foreach (var model in new[] { pickup.hairCannon, pickup.superGattigator, pickup.dryFoodzy }) model.SetActive(false);

        var pellet = Body("Pellet", prefabs, 0.2f, 0, false).AddComponent<CatBullet_DryFoodzi>();
        pellet.catRigidbody = pellet.GetComponent<Rigidbody>();
        pellet.speed = 20;
        var ball = Body("HairCannonBall", prefabs, 0.3f, 0, false).AddComponent<CatBullet_HairCannonBall>();
        ball.catRigidbody = ball.GetComponent<Rigidbody>();
        ball.speed = 6;
        ball.boom = Child("Blast", prefabs);
        ball.boom.AddComponent<HairCannonBallExplosion>();

        var cats = new[] {
            Cat(0, new Color(1, 0.5f, 0, 1), -3, pickup, pellet, ball),
            Cat(1, new Color(0, 0.5f, 1, 1), 3, pickup, pellet, ball)
        };
        var rig = new GameObject("CameraRig").AddComponent<CameraManager>();
        rig.cam = Child("Camera", rig.gameObject).AddComponent<Camera>();
        rig.players = cats;
    }

    static CatController Cat(int id, Color color, float x, CatComponent_Trigger pickup, CatBullet pellet, CatBullet ball) {
        var body = Body("Cat" + id, null, 0.5f, 2, true);
        body.transform.position = new(x, 0.5f, 0);
        body.layer = LayerMask.NameToLayer("Character");
        var cat = body.AddComponent<CatController>();
        cat.catPlayerId = id;
        cat.catPlayerColor = color;
        cat.catRigidbody = body.GetComponent<Rigidbody>();
        cat.catComponent_Trigger = pickup;
        cat.catModule_Aim = Child("Aim", body);
        cat.catModule_AimSprite = Child("AimSprite", cat.catModule_Aim).AddComponent<SpriteRenderer>();
        var zago = cat.uselessZagoObject = Child("Zago" + id, body);
        zago.AddComponent<CatStylist>().renderers = new[] { Child("Body", zago).AddComponent<SpriteRenderer>() };
        var animator = cat.uselessZagoAnimator = zago.AddComponent<Animator>();
        animator.clips = new() { ["idle"] = 1, ["walk_weapon"] = 0.8f, ["walk_back_weapon"] = 0.8f, ["shot"] = 0.3f, ["hit"] = 0.5f };
        animator.exits = new() { ["shot"] = "idle", ["hit"] = "idle" };
        animator.Play("idle");
        cat.audioSource = body.AddComponent<AudioSource>();
        cat.gruntSfxs = new[] { Clip("grunt1", 0.4f), Clip("grunt2", 0.4f) };
        cat.rightWeapons = Weapons(body, zago, "Right", pellet, ball);
        cat.leftWeapons = Weapons(body, zago, "Left", pellet, ball);
        return cat;
    }

    static List<CatComponent_Weapon> Weapons(GameObject cat, GameObject zago, string side, CatBullet pellet, CatBullet ball) {
        var dryFoodzi = Weapon<CatComponent_Weapon_DryFoodzi>(cat, zago, side + "DryFoodzi", CatComponentType.DRY_FOODZY, pellet, "pew");
        dryFoodzi.audioSource = dryFoodzi.GetComponent<AudioSource>();
        var cannon = Weapon<CatComponent_Weapon_HairCannonBallLauncher>(cat, zago, side + "HairCannon", CatComponentType.HAIR_CANNON, ball, "cannon");
        cannon.audioSource = cannon.GetComponent<AudioSource>();
        var gattinator = Weapon<CatComponent_Weapon_SuperGattinator3000>(cat, zago, side + "Gattinator", CatComponentType.SUPER_CATTIGATOR, null, "beam");
        gattinator.audioSource = gattinator.GetComponent<AudioSource>();
        gattinator.range = 12;
        gattinator.lineRenderer = gattinator.gameObject.AddComponent<LineRenderer>();
        gattinator.lineRenderer.enabled = false;
        gattinator.endParticles = Child("Particles", gattinator.gameObject).AddComponent<ParticleSystem>();
        gattinator.endParticles.gameObject.SetActive(false);
        return new() { dryFoodzi, cannon, gattinator };
    }

    static T Weapon<T>(GameObject cat, GameObject zago, string name, CatComponentType type, CatBullet bullet, string sound) where T : CatComponent_Weapon, new() {
        var weapon = Child(name, cat).AddComponent<T>();
        weapon.catComponentType = type;
        weapon.catBullet = bullet;
        weapon.linkedSprite = Child(name + "Sprite", zago).AddComponent<SpriteRenderer>();
        weapon.gameObject.AddComponent<AudioSource>().clip = Clip(sound, 0.5f);
        return weapon;
    }

    static void Ending() {
        var slideshow = new GameObject("Slideshow").AddComponent<SlideshowBehaviour>();
        slideshow.Slides = new() { new Sprite { name = "slide1" }, new Sprite { name = "slide2" }, new Sprite { name = "slide3" } };
        slideshow.Intro = Clip("intro", 30);
        slideshow.Close = Clip("close", 1);
        slideshow.Roar = Clip("roar", 2);
        slideshow.ImageContainer = UI("Slide", slideshow.gameObject).AddComponent<Image>();
        slideshow.NextScene = "MainMenu";
        var audio = slideshow.gameObject.AddComponent<AudioSource>();
        audio.clip = slideshow.Intro;
        audio.playOnAwake = true;
    }

    static AudioClip Clip(string name, float length) => new() { name = name, length = length };

    static GameObject Child(string name, GameObject parent) {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = Vector3.zero;
        return g;
    }

    static GameObject Body(string name, GameObject parent, float radius, float drag, bool gravity) {
        var g = Child(name, parent);
        var body = g.AddComponent<Rigidbody>();
        body.drag = drag;
        body.useGravity = gravity;
        g.AddComponent<SphereCollider>().radius = radius;
        return g;
    }

    static GameObject UI(string name, GameObject parent) {
        var g = new GameObject(name);
        g.AddComponent<RectTransform>();
        g.transform.parent = parent?.transform;
        return g;
    }

    static GameObject Panel(string name) {
        var panel = UI(name, null);
        panel.AddComponent<Image>();
        return panel;
    }

    static GameObject Button(string name, GameObject parent, Action click) {
        var button = UI(name, parent).AddComponent<ButtonMenu>();
        button.onClick.AddListener(click);
        return button.gameObject;
    }
}
