/*
 * Builds in code the objects that a level scene holds for the level scripts, and gives tests
 * handles to them. Play passes Build to Engine.Load, and Build makes the camera, indicators,
 * player, HUD, edges, power-ups, managers and pools in that order. The static fields keep the
 * newest scene's objects, so each Play replaces them. Engine.Prefab supplies the pooled prefabs,
 * which Shot and Enemy fill with colliders, particles and named materials. Spawn works against the
 * pools Build made and picks an enemy type by number.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    // What a GameLevel scene holds for the level scripts, by the names they Find, with their
    // inspector values. The planet's name picks the waves that NewWave runs.
    public static class LevelScene
    {
        /// <summary>
        /// Handles to the last built scene. Every Build overwrites them, so they refer to the
        /// objects of the scene Engine.Load made most recently.
        /// </summary>
        public static GameObject Player, Camera, Manager, Canvas, MoveStick, AimStick, PowerupParent;

        /// <summary>
        /// Creates the object with the given components and parents it only when a parent is
        /// passed; null leaves it at the scene's top level.
        /// </summary>
        public static GameObject Make(string name, GameObject parent, params Type[] types)
        {
            var go = new GameObject(name, types);
            if (parent != null) go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>
        /// Returns count new materials named Material0 onward, so a renderer carries distinct ones;
        /// a count of 0 gives an empty array.
        /// </summary>
        static Material[] Materials(int count)
        {
            var list = new Material[count];
            for (int i = 0; i < count; i++) list[i] = new Material { name = "Material" + i };
            return list;
        }

        /// <summary>
        /// Makes a child called name that holds a T, and returns that component.
        /// </summary>
        public static T Child<T>(GameObject parent, string name) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

        public static void Build(string planet = "Planet Tutorial")
        {
            // The camera sits at z -10, behind the plane z 0 where Spawn places enemies.
            Camera = Make("Main Camera", null, typeof(UnityEngine.Camera));
            Camera.tag = "MainCamera";
            Camera.transform.position = new Vector3(0, 0, -10);
            Camera.AddComponent<FadeInOut>().fadeOutTexture = new Texture2D();
            Camera.AddComponent<CameraFollow>();

            Make("AudioManager", null, typeof(AudioSource));
            // Arrows come from the Indicator prefab; the tests read the alpha of its
            // SpriteRenderer to tell whether an arrow shows.
            var indicators = Make("Indicators", null, typeof(EnemyIndicator)).GetComponent<EnemyIndicator>();
            indicators.indicatorGO = Engine.Prefab("Indicator", typeof(SpriteRenderer), typeof(Indicator));
            indicators.willGrow = true;
            var pooled = Make("PooledObjects", null);
            Make("Pooled indicators", pooled);

            BuildPlayer();
            BuildHud();
            BuildEdges();
            BuildPowerups();

            var hitSound = Make("BulletHitSound", null, typeof(AudioSource), typeof(PlayBulletHitSound));
            hitSound.GetComponent<PlayBulletHitSound>().hitSounds = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
            Make("TransformEnd", null).transform.position = new Vector3(0, 0, 30);
            // The planet object carries the planet's name, and NewWave is given its transform.
            var planetObject = Make(planet, null);
            planetObject.transform.position = new Vector3(0, 0, 20);

            // The x2, x4, x8 and x16 sprites, into the array as the script sizes it.
            Sprite[] multisprites = Make("ScoreManager", null, typeof(ScoreManager)).GetComponent<ScoreManager>().multisprites;
            for (int i = 0; i < multisprites.Length; i++) multisprites[i] = new Sprite { name = "x" + (2 << i) };

            Manager = Make("GameManager", null, typeof(GameManager), typeof(AudioSource));
            var wave = Manager.AddComponent<NewWave>();
            wave.planet = planetObject.transform;
            // The wave script plays its sounds through the manager's own AudioSource.
            wave.audioSource = Manager.GetComponent<AudioSource>();
            wave.miniBoss1 = Engine.Prefab("MiniBoss1", typeof(MiniBoss1));
            wave.boss = Engine.Prefab("Boss", typeof(Boss));
            Manager.AddComponent<EnableIndicators>();
            // Reflection sets each EnableEnemy script's public enemySpawn field. The points are
            // named EnableEnemy1Spawn to EnableEnemy5Spawn, which Spawn finds later, and they
            // start at (0, 8, 0).
            foreach (Type enable in new[] { typeof(EnableEnemy1), typeof(EnableEnemy2), typeof(EnableEnemy3), typeof(EnableEnemy4), typeof(EnableEnemy5) })
            {
                var spawn = Make(enable.Name + "Spawn", null);
                spawn.transform.position = new Vector3(0, 8, 0);
                enable.GetField("enemySpawn").SetValue(Manager.AddComponent(enable), spawn.transform);
            }

            BuildPools(pooled);
        }

        // Loads the level and touches both sticks, as a player leaves the start screen.
        public static void Play(string planet = "Planet Tutorial", string scene = "GameLevel1")
        {
            // The ship choice and three lives are saved before the load so the scene scripts can
            // read them.
            PlayerPrefs.SetInt("shipSelected", 1);
            PlayerPrefs.SetInt("playerLives", 3);
            Engine.Load(scene, () => Build(planet));
            // The first Step starts the scene. Each stick is then dragged to one unit above its
            // own position and released after another Step.
            Engine.Step();
            foreach (GameObject stick in new[] { MoveStick, AimStick })
                stick.GetComponent<SimpleJoystick>().OnDrag(new Vector2(stick.transform.position.x, stick.transform.position.y + 1));
            Engine.Step();
            MoveStick.GetComponent<SimpleJoystick>().OnPointerUp();
            AimStick.GetComponent<SimpleJoystick>().OnPointerUp();
        }

        // Places the spawn point of enemy type 1..5, spawns one from its pool and returns it.
        public static EnemyType1 Spawn(int type, float x, float y)
        {
            // type must be 1 to 5, because it names the spawn point and also indexes the five
            // Spawn delegates below.
            GameObject.Find($"EnableEnemy{type}Spawn").transform.position = new Vector3(x, y, 0);
            Transform pool = GameObject.Find("Pooled enemies").transform;
            // The pool children that are inactive before the spawn. The returned enemy is the
            // first of them that is active afterwards; if none is, Find returns null and
            // GetComponent throws.
            var idle = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < pool.childCount; i++)
                if (!pool.GetChild(i).gameObject.activeSelf) idle.Add(pool.GetChild(i).gameObject);
            // type - 1 maps type 3, for example, to EnableEnemy3.Spawn.
            new Action[] { Manager.GetComponent<EnableEnemy1>().Spawn, Manager.GetComponent<EnableEnemy2>().Spawn, Manager.GetComponent<EnableEnemy3>().Spawn,
                Manager.GetComponent<EnableEnemy4>().Spawn, Manager.GetComponent<EnableEnemy5>().Spawn }[type - 1]();
            return idle.Find(e => e.activeSelf).GetComponent<EnemyType1>();
        }

        static void BuildPlayer()
        {
            Player = Make("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(LineRenderer), typeof(AudioSource));
            Player.tag = "Player";
            // The project's layers: the ship's own shots, fired from its centre, never meet it.
            Player.layer = 8;
            Physics.IgnoreLayerCollision(8, 9);
            // The line renderer gets two distinct named materials.
            Player.GetComponent<LineRenderer>().sharedMaterials = Materials(2);
            var ship = Make("Ship", Player, typeof(MeshRenderer));
            var turret = Make("Turret", Player, typeof(MeshRenderer));
            var gun = Make("TurretGun", turret, typeof(MeshRenderer), typeof(FireBulletPlayer), typeof(FireGaussPlayer), typeof(FireFreezePlayer));
            var muzzle = Make("Muzzle", gun);
            // The muzzle sits half a unit along the gun's local y.
            muzzle.transform.localPosition = new Vector3(0, 0.5f, 0);

            // PlayerControls and PlayerShield are given the same ship, turret, gun and player
            // objects. Particles and sound sources are children of the player, made by Child.
            var controls = Player.AddComponent<PlayerControls>();
            controls.playerBody = ship;
            controls.turretBody = turret;
            controls.turretGun = gun;
            controls.thePlayer = Player;
            controls.muzzlePos = muzzle.transform;
            controls.muzzleParticle = Child<ParticleSystem>(Player, "MuzzleParticle");
            controls.laserParticleStart = Child<ParticleSystem>(Player, "LaserStart");
            controls.laserParticleEnd = Child<ParticleSystem>(Player, "LaserEnd");
            controls.freezeParticle = Child<ParticleSystem>(Player, "FreezeParticle");
            controls.shieldParticle = Child<ParticleSystem>(Player, "ShieldParticle");
            controls.healthParticle = Child<ParticleSystem>(Player, "HealthParticle");
            controls.dashParticle = Child<ParticleSystem>(Player, "DashParticle");
            controls.dashAudioSource = Child<AudioSource>(Player, "DashSound");
            controls.moveAudioSource = Child<AudioSource>(Player, "MoveSound");
            controls.weaponAudioSource = Child<AudioSource>(Player, "WeaponSound");
            controls.laserSound = new AudioClip { name = "LaserSound" };
            controls.freezeSound = new AudioClip { name = "FreezeSound" };
            controls.freezeEnd = new AudioClip { name = "FreezeEndSound" };

            var shield = Player.AddComponent<PlayerShield>();
            shield.playerBody = ship;
            shield.turretBody = turret;
            shield.turretGun = gun;
            shield.thePlayer = Player;
            shield.hurtMaterial = new Material { name = "Hurt" };
            // Five ship materials, Material0 to Material4, go next to a single hurt material.
            shield.shipMaterial.AddRange(Materials(5));

            // These have no references set; per the class comment, scripts find them by name.
            Make("PlayerExplosionYellow", null, typeof(ParticleSystem), typeof(AudioSource));
            Make("PlayerReticule", null);

            // Stick positions are screen points, one left and one right. The aim stick reports
            // through the AimHorizontal and AimVertical axes.
            MoveStick = Make("JoystickMove", null, typeof(SimpleJoystick));
            MoveStick.transform.position = new Vector3(200, 200, 0);
            AimStick = Make("JoystickShoot", null, typeof(SimpleJoystick));
            AimStick.transform.position = new Vector3(880, 200, 0);
            AimStick.GetComponent<SimpleJoystick>().HorizontalAxisName = "AimHorizontal";
            AimStick.GetComponent<SimpleJoystick>().VerticalAxisName = "AimVertical";
        }

        static void BuildHud()
        {
            // The canvas carries StartGame and the UI buttons, and its AudioSource plays the
            // button clips.
            Canvas = Make("UI Canvas", null, typeof(AudioSource), typeof(StartGame));
            var buttons = Canvas.AddComponent<GameUIButtons>();
            buttons.buttonSFX = Canvas.GetComponent<AudioSource>();
            // Nine clips, SFX0 to SFX8, whose names are the list index that GameUITests checks.
            for (int i = 0; i < 9; i++) buttons.listOfSFX.Add(new AudioClip { name = "SFX" + i });
            Make("WaveText", Make("WaveUI", Canvas, typeof(CanvasGroup)), typeof(Text));
            var scoreUI = Make("ScoreUI", Canvas, typeof(CanvasGroup));
            Make("Score", scoreUI, typeof(Text));
            Make("MultiImage", scoreUI, typeof(Image));
            var gameUI = Make("GameUI", Canvas, typeof(CanvasGroup));
            // These are children of GameUI, so deactivating GameUI also hides them.
            foreach (string name in new[] { "ProgressBar", "PowerScore", "PowerWeapon", "PowerDamage", "MainShieldOverlay", "MainShield", "RedFlash" })
                Make(name, gameUI, typeof(Image));
            Make("ButtonPause", gameUI, typeof(Button));
            // The menus are direct canvas children, each with a CanvasGroup for its fade.
            foreach (string name in new[] { "OptionsMenu", "PauseMenu", "BlackOverlay", "StartMenu" })
                Make(name, Canvas, typeof(CanvasGroup));
        }

        static void BuildEdges()
        {
            var edges = Make("ScreenEdgeColliders", null, typeof(LevelEdgeCollision));
            var collision = edges.GetComponent<LevelEdgeCollision>();
            // Local helper that makes an edge collider tagged edgeCollider at (x, y) relative to
            // the edges object.
            BoxCollider Edge(string name, float x, float y)
            {
                var edge = Make(name, edges, typeof(BoxCollider));
                edge.tag = "edgeCollider";
                edge.transform.localPosition = new Vector3(x, y, 0);
                return edge.GetComponent<BoxCollider>();
            }
            // Top and bottom sit at y 15 and -15, left and right at x -10 and 10, around the
            // origin, because the edges object is never moved.
            collision.top = Edge("Top", 0, 15);
            collision.bottom = Edge("Bottom", 0, -15);
            collision.left = Edge("Left", -10, 0);
            collision.right = Edge("Right", 10, 0);
            var lines = Make("EdgeLines", null, typeof(DrawEdgeColliders));
            Material border = new Material { name = "Border" };
            // The four corner line renderers share one Border material.
            foreach (string corner in new[] { "NW", "SW", "SE", "NE" })
                Make(corner, lines, typeof(LineRenderer)).GetComponent<LineRenderer>().sharedMaterials = new[] { border };
        }

        static void BuildPowerups()
        {
            PowerupParent = Make("PowerupParent", null, typeof(AudioSource));
            // Five power-ups start inactive as trigger spheres tagged PowerUp under one parent
            // with an AudioSource.
            foreach (string name in new[] { "WeaponBoost", "ScoreMultiplier", "DamageMultiplier", "ExtraHealth", "Armour" })
            {
                var power = Make(name, PowerupParent, typeof(SphereCollider), typeof(MeshRenderer), typeof(PowerupTimeout));
                power.tag = "PowerUp";
                power.GetComponent<SphereCollider>().isTrigger = true;
                power.SetActive(false);
            }
        }

        static GameObject Shot(string name, string tag, params Type[] types)
        {
            var shot = Engine.Prefab(name, types);
            shot.tag = tag;
            // Player shots go on layer 9, which BuildPlayer set to ignore the player's layer 8.
            if (tag == "playerBullet") shot.layer = 9;
            var collider = shot.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            collider.radius = 0.2f;
            shot.AddComponent<MoveBullet>().bulletSpeed = 20f;
            // A freeze shot passes its DestroyFreeze type in and only gets the collider, returning
            // before any DestroyBullet parts are added.
            if (shot.GetComponent<DestroyFreeze>() != null)
            {
                shot.GetComponent<DestroyFreeze>().freezeCollider = collider;
                return shot;
            }
            // Every other shot gets DestroyBullet with a trail and three particle children:
            // emitter, glow and impact.
            var destroy = shot.AddComponent<DestroyBullet>();
            destroy.bulletCollider = collider;
            destroy.trailEmitter = shot.AddComponent<TrailRenderer>();
            destroy.bulletEmitter = Child<ParticleSystem>(shot, "Emitter");
            destroy.glowEmitter = Child<ParticleSystem>(shot, "Glow");
            destroy.impactEmitter = Child<ParticleSystem>(shot, "Impact");
            return shot;
        }

        static void BuildPools(GameObject pooled)
        {
            // One object holds both bullet pools, and Find gets it back right after Make.
            Make("Pooled bullets", pooled, typeof(ObjectPoolerPlayerBullet), typeof(ObjectPoolerEnemyBullet));
            GameObject.Find("Pooled bullets").GetComponent<ObjectPoolerPlayerBullet>().poolObject = Shot("BulletYellowParticle", "playerBullet");
            GameObject.Find("Pooled bullets").GetComponent<ObjectPoolerEnemyBullet>().poolObject = Shot("BulletEnemy", "enemyBullet");
            Make("Pooled gauss", pooled, typeof(ObjectPoolerPlayerGauss)).GetComponent<ObjectPoolerPlayerGauss>().poolObject = Shot("BulletBlueParticle", "playerBullet");
            Make("Pooled freeze", pooled, typeof(ObjectPoolerPlayerFreeze)).GetComponent<ObjectPoolerPlayerFreeze>().poolObject = Shot("BulletFreeze", "playerBullet", typeof(DestroyFreeze));
            var particle = Engine.Prefab("EnemyExplosion", typeof(ParticleSystem), typeof(DestroyParticle));
            Make("Pooled particles", pooled, typeof(ObjectPoolerEnemyParticle)).GetComponent<ObjectPoolerEnemyParticle>().poolObject = particle;

            var enemies = Make("Pooled enemies", pooled);
            // Index i pairs each enemy type with its pooler. Reflection fills the poolObjectEasy
            // and poolObjectHard fields with prefabs named EnemyType{n}1 and EnemyType{n}2, so
            // type 3 gets EnemyType31 and EnemyType32.
            Type[] types = { typeof(EnemyType1), typeof(EnemyType2), typeof(EnemyType3), typeof(EnemyType4), typeof(EnemyType5) };
            Type[] pools = { typeof(ObjectPoolerEnemyType1), typeof(ObjectPoolerEnemyType2), typeof(ObjectPoolerEnemyType3), typeof(ObjectPoolerEnemyType4), typeof(ObjectPoolerEnemyType5) };
            for (int i = 0; i < 5; i++)
            {
                Component pool = enemies.AddComponent(pools[i]);
                pools[i].GetField("poolObjectEasy").SetValue(pool, Enemy(types[i], $"EnemyType{i + 1}1", i + 1));
                pools[i].GetField("poolObjectHard").SetValue(pool, Enemy(types[i], $"EnemyType{i + 1}2", i + 1));
            }
        }

        // An enemy prefab: its ship model, turret, explosion and score popup.
        public static GameObject Enemy(Type type, string name, int id)
        {
            var enemy = Engine.Prefab(name, typeof(CharacterController), typeof(FireBulletEnemy), typeof(FireParticleEnemy));
            enemy.tag = "Enemy";
            enemy.layer = 14;
            // The cast succeeds only for a type derived from EnemyType1, so every type passed in
            // must be.
            var script = (EnemyType1)enemy.AddComponent(type);
            script.shipModel = Make("Model", enemy, typeof(MeshRenderer));
            script.shipModel.GetComponent<MeshRenderer>().sharedMaterials = Materials(2);
            script.exploder = Child<ParticleSystem>(enemy, "Exploder");
            // id is the enemy type number. Types 2 to 5 move at speed 2, while type 1 keeps its
            // script's own value.
            script.scoreValue = 100;
            script.ID = id;
            script.hurtMaterial = new Material { name = "Hurt" };
            script.frozenMat = new Material { name = "Frozen" };
            script.scoreText = Engine.Prefab("ScoreText", typeof(TextMesh), typeof(ScoreText));
            script.shotProximity = 3;
            if (id > 1) script.movementSpeed = 2;
            // Sweepers fire three shots and column enemies three rounds, each 0.1 s apart.
            if (script is EnemyType3 sweeper) { sweeper.numberOfShots = 3; sweeper.shotInterval = 0.1f; }
            if (script is EnemyType5 column) { column.numberOfRounds = 3; column.shotInterval = 0.1f; }
            // The model's EnemyMaterial holds six named materials.
            script.shipModel.AddComponent<EnemyMaterial>().materials = Materials(6);
            enemy.AddComponent<SphereCollider>().isTrigger = true;
            // The turret's up, along which its shots fly, is the ship's forward.
            var turret = Make("Turret", enemy);
            // Euler(90, 0, 0) turns local (0, 1, 0) into (0, 0, 1).
            turret.transform.localRotation = Quaternion.Euler(90, 0, 0);
            enemy.GetComponent<FireBulletEnemy>().enemyTurrets = new[] { turret.transform };
            enemy.GetComponent<FireParticleEnemy>().enemyShip = enemy.transform;
            return enemy;
        }
    }
}
