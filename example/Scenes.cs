using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from its own classes, as the editor's scene files would; art and sound
/// are blank placeholders. Panels the host reports are tagged "Panel".
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Loading", Splash);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Play 0", Level);
    }

    static void Splash()
    {
        GameObject splash = Make("Splash");
        Loader(splash);
        splash.AddComponent<LoadingScenesControll>().NextScenes = "Menu";
    }

    static void Menu()
    {
        GameObject overlay = Make("Loading", 0, 0, Make("LoadingCanvas").transform);
        overlay.tag = "Panel";
        Animator animator = overlay.AddComponent<Animator>();
        animator.AddClip("In", 0.5f, "Out", (0.5f, "EndIn"));
        animator.AddClip("Out", 0.5f, null, (0.5f, "EndOut"));
        overlay.AddComponent<LoadingControl>();
        Loader(overlay);

        RateGameCallColtrol rate = Make("Rate").AddComponent<RateGameCallColtrol>();
        rate.hc = Prefab("RateHorizontal");
        rate.vc = Prefab("RateVertical");
        rate.hc.tag = rate.vc.tag = "Panel";
        Make("Ads").AddComponent<ads>();
        GameObject more = Make("MoreGame");
        Animator ring = more.AddComponent<Animator>();
        ring.AddClip("idle", 1f);
        ring.AddClip("rung", 0.5f);
        more.AddComponent<itemMoreGame>()._ani = ring;
    }

    static void Level()
    {
        CameraControl rig = Make("CameraRig").AddComponent<CameraControl>();
        rig.chil = Make("chil", 0, 0, rig.transform).transform;
        rig.maxX = 32f;
        GameObject view = Make("Main Camera");
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        GameObject background = Make("Background", 0, 0, view.transform);
        BgCrollControl scroll = background.AddComponent<BgCrollControl>();
        scroll.render = background.AddComponent<SpriteRenderer>();
        scroll.speedX = 0.5f;
        scroll.speedY = 0.2f;

        AudioControl audio = Make("Audio").AddComponent<AudioControl>();
        foreach (FieldInfo source in typeof(AudioControl).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            source.SetValue(audio, Make(source.Name, 0, 0, audio.transform).AddComponent<AudioSource>());
        }

        UIControl ui = Make("UI").AddComponent<UIControl>();
        Make("texts", 0, 0, ui.transform);
        GameObject win = Make("win", 0, 0, ui.transform);
        for (int i = 1; i <= 3; i++) Make("star " + i, 0, 0, win.transform);
        ui.imgHp = Enumerable.Range(1, 3).Select(i => Make("hp " + i, 0, 0, ui.transform)).ToArray();
        ui.imgBullet = Enumerable.Range(1, 3).Select(i => Make("bullet " + i, 0, 0, ui.transform)).ToArray();
        ui.SaveMe = Panel("SaveMe", ui.transform);
        ui.GO = Panel("GO", ui.transform);
        ui.fade = Panel("fade", ui.transform).AddComponent<Image>();
        ui.txtScore = Make("txtScore", 0, 0, ui.transform).AddComponent<Text>();
        Make("home", 0, 0, ui.transform).AddComponent<comingsoon>();

        Solid("Ground", 20f, -2f, 48f, 1f);
        Solid("Wall", -2.5f, 0.3f, 1f, 2.4f);
        Solid("Platform", 12f, -0.25f, 1f, 0.5f);
        Item("Coin", "coin", 1.5f);
        Item("BulletItem", "itembullet", 2.5f);
        Item("Checkpoint", "checkpoint", 3.5f);
        GameObject crate = Make("Box", 5.5f, -0.5f);
        crate.tag = "Box";
        BoxControl box = crate.AddComponent<BoxControl>();
        box.box = Box(crate, 0.5f, 0.5f);
        // This effect ends on its clip's des event rather than after a delay.
        box.EffDes = Effect("BoxEffect", 0f);
        box.EffDes.AddComponent<Animator>().AddClip("Burst", 0.4f, null, (0.4f, "des"));

        Player();
        Enemy<E1Control>("E1", 8.5f, -1.2f, 0.5f, 7.5f, 9.5f, false);
        Enemy<E2Control>("E2", 5.5f, 0.05f, 0.2f, 5.4f, 5.6f, false);
        E3Control e3 = Enemy<E3Control>("E3", 12f, 0.125f, 0.5f, -100f, 100f, true, 0.25f, 0.25f);
        e3.trs = Make("probe", 0, -0.125f, e3.transform).transform;
        E4Control e4 = Enemy<E4Control>("E4", 15.5f, -1.2f, 0f, -100f, 100f, false);
        e4.TimeRate = 2f;
        e4.PosAttack = Make("PosAttack", -0.2f, 0, e4.transform).transform;
        e4.animator.AddClip("Attack", 0.5f, "Run", (0.25f, "CallBullet"), (0.5f, "OutAttack"));
        BulletMonkey monkeyBullet = Shot("MonkeyBullet").AddComponent<BulletMonkey>();
        monkeyBullet.sp = 5f;
        monkeyBullet.EffDes = Effect("MonkeyBulletEffect", 0.3f);
        e4.Bl = monkeyBullet.gameObject;
        Enemy<E5Control>("E5", 18.5f, -0.75f, 0f, -100f, 100f, true).speedY = 0.5f;
        E6Control e6 = Enemy<E6Control>("E6", 21.5f, -1.2f, 1f, -100f, 100f, true);
        e6.EffDes = Effect("E6Effect", 0.5f);
        e6.animator.AddClip("Idle", 1f);
        e6.animator.AddClip("Turn", 0.4f, "Idle", (0.2f, "CallRun"), (0.4f, "EndTurn"));
        E7Control e7 = Enemy<E7Control>("E7", 24.5f, -1.2f, 0.5f, -100f, 100f, true);
        e7.pos = new[] { -1.2f, 0.5f };
        e7.Ros = Make("Thread", 24.5f, 1.75f);
        RosControl thread = e7.Ros.AddComponent<RosControl>();
        thread.line = e7.Ros.AddComponent<LineRenderer>();
        thread.spider = e7.transform;
        E8Control e8 = Enemy<E8Control>("E8", 27.5f, -1.2f, 0.3f, 27f, 28f, false);
        e8.animator.AddClip("Idle", 1f);
        e8.animator.AddClip("JumpUp", 0.5f);
        Enemy<E9Control>("E9", 30.5f, 0f, 0f, -0.9f, 1f, false).maxjump = 3f;
    }

    static void Player()
    {
        GameObject go = Make("Player", 0, -1.25f);
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("player");
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<SpriteRenderer>();
        Animator animator = go.AddComponent<Animator>();
        // Each loop of Idle and Run hands control back after a jump off a wall.
        animator.AddClip("Idle", 0.4f, null, (0.4f, "OutJumpOut"));
        animator.AddClip("Run", 0.4f, null, (0.4f, "OutJumpOut"));
        animator.AddClip("Hit", 0.5f, "Idle", (0.5f, "OutHit"));
        animator.AddClip("Clamp", 1f);
        PlayerControl player = go.AddComponent<PlayerControl>();
        player.box = Box(go, 0.4f, 0.5f);
        // Meets the enemies, whose boxes are solid.
        Box(go, 0.4f, 0.5f).isTrigger = true;
        player.speed = 1.5f;
        player.hightJump = 3.5f;
        player.playerState = PlayerControl.PlayerState.idle;
        player.PosAttack = Make("PosAttack", 0.3f, 0, go.transform).transform;
        player.posJump = Make("posJump", 0, -0.25f, go.transform).transform;
        player.canvasScore = Make("canvasScore").transform;
        BulletPlayer bullet = Shot("Bullet").AddComponent<BulletPlayer>();
        bullet.sp = 3f;
        bullet.EffDes = Effect("BulletEffect", 0.3f);
        player.bl = bullet.gameObject;
        player.coinEff = Effect("CoinEffect", 0.5f);
        player.effJump = Effect("JumpEffect", 0.5f);
        player.fxCheckpoint = Effect("CheckpointEffect", 0.5f);
        player.txtCheckpoint = Effect("CheckpointText", 1f);
        player.txtScore = Effect("TxtScore", 1f);
        player.txtScore.AddComponent<Text>();
        player.txtScore.AddComponent<TxtScoreControl>();
    }

    // Taller than the player, so that only a player above its centre stomps it.
    static T Enemy<T>(string name, float x, float y, float speed, float left, float right, bool kinematic,
        float width = 0.4f, float height = 0.6f) where T : EnemyControl, new()
    {
        GameObject go = Make(name, x, y);
        go.tag = "Enemy";
        go.layer = LayerMask.NameToLayer("enemy");
        go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
        Box(go, width, height);
        go.AddComponent<SpriteRenderer>().flipX = speed > 0;
        Animator animator = go.AddComponent<Animator>();
        animator.AddClip("Run", 0.5f);
        animator.AddClip("Turn", 0.2f, "Run", (0.2f, "EndTurn"));
        animator.AddClip("Die", 0.5f);
        T enemy = go.AddComponent<T>();
        enemy.speed = speed;
        enemy.LimitX = new[] { left, right };
        enemy.animator = animator;
        return enemy;
    }

    static GameObject Shot(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        Box(go, 0.15f, 0.15f).isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Effect(string name, float life)
    {
        GameObject effect = Prefab(name);
        effect.AddComponent<AutoDestroy>().delayDes = life;
        return effect;
    }

    static GameObject Prefab(string name) => Engine.Prefab(Make(name));

    static void Loader(GameObject go)
    {
        load loader = go.AddComponent<load>();
        loader.g = go.AddComponent<Image>();
        loader.sp1 = new Sprite { name = "sp1" };
        loader.sp2 = new Sprite { name = "sp2" };
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = Make(name, 0, 0, parent);
        panel.tag = "Panel";
        panel.SetActive(false);
        return panel;
    }

    static void Solid(string name, float x, float y, float width, float height) => Box(Make(name, x, y), width, height).gameObject.tag = "Ground";

    static void Item(string name, string tag, float x)
    {
        BoxCollider2D item = Box(Make(name, x, -1.25f), 0.3f, 0.3f);
        item.isTrigger = true;
        item.gameObject.tag = tag;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }
}
