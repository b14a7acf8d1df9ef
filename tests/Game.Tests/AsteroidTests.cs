/*
 * Builds the asteroid field level by hand in StartField, then each test advances time with
 * Engine.Run or Engine.Step and reads the live asteroids back through Asteroids. The tests depend
 * on the spawner's timing and order: after 2 seconds one asteroid sits near (-9,2,0), and after 4
 * seconds a second one sits near (9,2,0). Shots come from the player's pools through
 * MiniBossTests.Shoot. The tests then check splitting into pieces, the reset of a piece returned
 * to the pool, ram damage against the ship's shield, and asteroids pushing apart when they
 * overlap.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AsteroidTests : EngineTest
    {
        // The asteroid field level: its spawner with four edge points, the asteroid pool and the
        // asteroid explosion pool; no enemy ships.
        static void StartField()
        {
            MiniBossTests.StartLevel("GameLevel7AsteroidField", "Planet 7", () =>
            {
                // The prefab carries a trigger sphere, so hits register through trigger contacts,
                // plus a FireParticleAsteroids that points at the prefab's own transform and the
                // frozen material the asteroid swaps to.
                var asteroid = Engine.Prefab("Asteroid", typeof(Rigidbody), typeof(SphereCollider), typeof(MeshRenderer), typeof(FireParticleAsteroids), typeof(Astroid));
                asteroid.tag = "asteroid";
                asteroid.GetComponent<SphereCollider>().isTrigger = true;
                asteroid.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "Rock" } };
                asteroid.GetComponent<FireParticleAsteroids>().asteroid = asteroid.transform;
                asteroid.GetComponent<Astroid>().frozenMat = new Material { name = "Frozen" };
                var pool = new GameObject("Pooled asteroids", typeof(ObjectPoolerAstroids)).GetComponent<ObjectPoolerAstroids>();
                pool.transform.parent = GameObject.Find("PooledObjects").transform;
                pool.poolObject = asteroid;
                // Six instances are enough for the two whole asteroids and the split pieces these
                // tests make.
                pool.pooledAmount = 6;
                GameObject.Find("Pooled particles").AddComponent<ObjectPoolerAsteroidParticle>().poolObject =
                    Engine.Prefab("AsteroidExplosion", typeof(ParticleSystem), typeof(DestroyParticle));

                var spawner = new GameObject("AsteroidSpawner", typeof(EnableAstroids), typeof(AsteroidSpawner));
                // The order matters: the tests expect the first asteroid near points[2] (-9,2,0)
                // and the second near points[3] (9,2,0).
                Vector3[] points = { new Vector3(-2, 9, 0), new Vector3(2, -9, 0), new Vector3(-9, 2, 0), new Vector3(9, 2, 0) };
                for (int i = 0; i < 4; i++)
                {
                    var point = new GameObject("AsteroidSpawn" + i);
                    point.transform.position = points[i];
                    // Writing by index needs astroidSpawns to already hold at least four slots, or
                    // the assignment throws IndexOutOfRangeException.
                    spawner.GetComponent<EnableAstroids>().astroidSpawns[i] = point.transform;
                }
                MiniBossTests.NoEnemyShips();
            });
        }

        /// <summary>
        /// Filters the pool's children by their own active flag (activeSelf), so the default
        /// returns the asteroids in play and false returns the idle ones, in child order.
        /// </summary>
        static Astroid[] Asteroids(bool active = true)
        {
            var list = new System.Collections.Generic.List<Astroid>();
            Transform pool = GameObject.Find("Pooled asteroids").transform;
            for (int i = 0; i < pool.childCount; i++)
                if (pool.GetChild(i).gameObject.activeSelf == active) list.Add(pool.GetChild(i).GetComponent<Astroid>());
            return list.ToArray();
        }

        [Fact]
        public void TheFieldSpawnsDriftingAsteroidsThatSplitWhenShotAndHurtTheShip()
        {
            StartField();
            Engine.Run(2f);
            // Assert.Single fails if a second asteroid has already spawned within the first 2
            // seconds.
            Astroid first = Assert.Single(Asteroids());
            Assert.True(Vector3.Distance(new Vector3(-9, 2, 0), first.transform.position) < 0.5f);
            Assert.InRange(first.transform.localScale.x, 0.5f, 1.2f);
            Vector3 velocity = first.GetComponent<Rigidbody>().velocity;
            Assert.True(velocity.x < 0 && velocity.y > 0);
            Engine.Run(2f);
            Astroid second = System.Array.Find(Asteroids(), a => a != first);
            Assert.True(Vector3.Distance(new Vector3(9, 2, 0), second.transform.position) < 0.5f);
            // With no forces on it, the first asteroid drifts velocity * 2 in the extra 2 seconds;
            // the 0.5 tolerance absorbs step rounding.
            Assert.True(Vector3.Distance(new Vector3(-9, 2, 0) + velocity * 2f, first.transform.position) < 0.5f);

            for (int i = 0; i < 3; i++) MiniBossTests.Shoot(first.gameObject, "Pooled gauss");
            // A returned piece is reset to 20, and three hits leave 5, so each gauss hit on a
            // whole asteroid costs 5 here.
            Assert.Equal(5f, first.asteroidHealth);
            MiniBossTests.Shoot(first.gameObject, "Pooled gauss");
            Assert.False(first.gameObject.activeSelf);
            // Pieces are told apart from whole asteroids by asteroidCanBeSplit being false, not by
            // their size.
            Astroid[] pieces = System.Array.FindAll(Asteroids(), a => !a.asteroidCanBeSplit);
            Assert.Equal(2, pieces.Length);
            Assert.Equal(0.5f, pieces[0].transform.localScale.x);
            Assert.Equal(new[] { 10f, 5f }, new[] { pieces[0].asteroidHealth, pieces[1].asteroidHealth });
            // A split also takes at least one explosion from the particle pool.
            Assert.True(MiniBossTests.Active("Pooled particles") > 0);

            // Ramming the ship costs it 20 plus the asteroid's speed, and the asteroid 4 plus the
            // speed the contact shoves the ship away at.
            float speed = second.GetComponent<Rigidbody>().velocity.magnitude;
            // Moving the asteroid onto the ship makes the contact happen on the next physics step.
            second.transform.position = LevelScene.Player.transform.position;
            Engine.Step(0.02f);
            // Shield reads as a fraction of 100; with speed 3 the ship loses 23, leaving 0.77,
            // compared to 2 decimal places.
            Assert.Equal(0.8f - speed / 100, MiniBossTests.Shield(), 2);
            float shove = LevelScene.Player.GetComponent<Rigidbody>().velocity.magnitude;
            Assert.True(shove > 1f);
            // Starting from 20, with a shove of 2.4 the asteroid loses 4 + 2 and ends at 14.
            Assert.Equal(16f - Mathf.Round(shove), second.asteroidHealth);
        }

        [Fact]
        public void APieceDoesNotSplitAgainAndGoesBackToThePoolWhole()
        {
            StartField();
            Engine.Run(2f);
            Astroid first = Assert.Single(Asteroids());
            for (int i = 0; i < 4; i++) MiniBossTests.Shoot(first.gameObject, "Pooled gauss");
            // The piece left at 5 health is the one a single further shot destroys.
            Astroid piece = System.Array.Find(Asteroids(), a => a.asteroidHealth == 5f);
            int particles = MiniBossTests.Active("Pooled particles");

            MiniBossTests.Shoot(piece.gameObject, "Pooled gauss");
            Assert.False(piece.gameObject.activeSelf);
            // Only the other piece stays active; the destroyed piece does not split again.
            Assert.Single(Asteroids());
            Assert.Equal(particles + 1, MiniBossTests.Active("Pooled particles"));
            // Scale, health and splittability are restored as the piece goes back to the pool, so
            // a later spawn brings it back whole.
            Assert.Equal(1f, piece.transform.localScale.x);
            Assert.Equal(20f, piece.asteroidHealth);
            Assert.True(piece.asteroidCanBeSplit);
        }

        [Fact]
        public void APieceRammedToPiecesStillRamsWhenItComesBack()
        {
            StartField();
            Engine.Run(2f);
            Astroid first = Assert.Single(Asteroids());
            for (int i = 0; i < 4; i++) MiniBossTests.Shoot(first.gameObject, "Pooled gauss");
            Astroid piece = System.Array.Find(Asteroids(), a => a.asteroidHealth == 5f);
            // A piece at 5 health dies from the ram, since the ram costs it at least 4 plus the
            // shove speed.
            piece.transform.position = LevelScene.Player.transform.position;
            Engine.Step(0.02f);
            Assert.False(piece.gameObject.activeSelf);

            // The spawner's second turn from here brings it back as a whole asteroid.
            Engine.Run(4f);
            // The piece is the same pooled instance, now active again.
            Assert.True(piece.gameObject.activeSelf);
            // The first ram shoved the ship away; it is stopped for the second.
            Rigidbody ship = LevelScene.Player.GetComponent<Rigidbody>();
            ship.velocity = Vector3.zero;
            // Placing the piece one step's travel behind the ship along its own velocity makes the
            // next 0.02 s step carry it into the ship.
            piece.transform.position = ship.transform.position - piece.GetComponent<Rigidbody>().velocity * 0.02f;
            Engine.Step(0.02f);
            // Any drop below the restored 20 shows the ram registered on the reused piece.
            Assert.True(piece.asteroidHealth < 20f);
        }

        [Fact]
        public void OverlappingAsteroidsPushEachOtherApart()
        {
            StartField();
            // By 4 seconds both asteroids are active, so Asteroids returns two.
            Engine.Run(4f);
            Astroid[] two = Asteroids();
            two[0].transform.position = new Vector3(5, 5, 0);
            // The centres are 0.4 apart, close enough that the spheres overlap.
            two[1].transform.position = new Vector3(5.4f, 5, 0);
            // Zeroing both velocities means any motion after the steps comes only from the push
            // between them.
            foreach (Astroid a in two) a.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Engine.Step(0.02f);
            Engine.Step(0.02f);
            // The push is equal and opposite along x: the left asteroid moves at -1 and the right
            // one at +1.
            Assert.Equal(-1f, two[0].GetComponent<Rigidbody>().velocity.x, 2);
            Assert.Equal(1f, two[1].GetComponent<Rigidbody>().velocity.x, 2);
        }
    }
}
