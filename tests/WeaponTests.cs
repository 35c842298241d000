/*
 * Arms cat 0 through Match or AddComponent, fires at cat 1 on the right, and checks projectiles,
 * damage, pickups and the match ending. Hp starts at 10; a hit also drops a weapon and blocks
 * further damage while the hit animation plays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Game {
    [Fact]
    public void DryFoodziFiresABurstOfTenPelletsThatHurtTheRival() {
        Match(CatComponentType.DRY_FOODZY);
        // One press fires all ten pellets within half a second, yet the rival loses only two hp;
        // every pellet is gone 2 s later.
        Run("axis 0 AimX 1", "wait 1", "press 0 RightFire", "wait 0.5");
        Assert.Equal(10, Count("sound: pew"));
        Assert.Equal(10, Object.FindObjectsOfType<CatBullet_DryFoodzi>().Length);
        Assert.Equal(8, Cat(1).hp);
        Run("wait 2");
        Assert.Empty(Object.FindObjectsOfType<CatBullet_DryFoodzi>());
    }

    [Fact]
    public void HairCannonBallExplodesOnTheRivalAndShakesTheCamera() {
        Match(CatComponentType.HAIR_CANNON);
        var camera = GameObject.Find("Camera").transform;
        // The ball stops short of the rival without hurting it, losing its Rigidbody; a second
        // later it is destroyed, costs one hp and shakes the camera, which settles within another
        // second as the blast clone is removed.
        Run("axis 0 AimX 1", "wait 1", "press 0 RightFire", "wait 0.05");
        Assert.Equal(1, Count("sound: cannon"));
        var ball = Object.FindObjectsOfType<CatBullet_HairCannonBall>().Single();
        Run("wait 2");
        Assert.True(ball.transform.position.x > 1.5f);
        Assert.Null(ball.GetComponent<Rigidbody>());
        Assert.Equal(10, Cat(1).hp);
        Run("wait 1");
        Assert.True(ball == null);
        Assert.Equal(9, Cat(1).hp);
        Assert.NotEqual(0, camera.localPosition.magnitude);
        Run("wait 1");
        Assert.Equal(0, camera.localPosition.magnitude);
        Assert.True(GameObject.Find("Blast(Clone)") == null);
    }

    [Fact]
    public void GattinatorBeamHitsTheRivalWhileFireIsHeld() {
        Match(CatComponentType.SUPER_CATTIGATOR);
        var beam = (CatComponent_Weapon_SuperGattinator3000)Weapon(0, CatComponentType.SUPER_CATTIGATOR);
        Run("axis 0 AimX 1", "wait 1", "press 0 RightFire", "wait 0.1");
        Assert.True(beam.lineRenderer.enabled && beam.endParticles.gameObject.activeSelf);
        // The beam ends half a unit before the rival's centre, with the end particles at that
        // point.
        Assert.Equal(Cat(1).transform.position.x - 0.5f, beam.lineRenderer.positions[1].x, 2);
        Assert.Equal(beam.lineRenderer.positions[1].ToString(), beam.endParticles.transform.position.ToString());
        Assert.True(Cat(1).hp < 10);
        Assert.Equal(1, Count("sound: beam"));
        Run("release 0 RightFire", "wait 0.1");
        Assert.False(beam.lineRenderer.enabled || beam.endParticles.gameObject.activeSelf);
        Run("press 0 RightFire", "wait 0.1");
        // After the owner is hit, re-arming the weapon with fire released must neither relight the
        // beam nor hurt the rival.
        Cat(0).OnHitSuffered(1);
        var hp = Cat(1).hp;
        Run("release 0 RightFire", "wait 0.1");
        Cat(0).AddComponent(CatComponentType.SUPER_CATTIGATOR);
        Run("wait 1");
        Assert.False(beam.lineRenderer.enabled);
        Assert.Equal(hp, Cat(1).hp);
    }

    [Fact]
    public void GattinatorBeamStopsAtRange() {
        Match(CatComponentType.SUPER_CATTIGATOR);
        var beam = (CatComponent_Weapon_SuperGattinator3000)Weapon(0, CatComponentType.SUPER_CATTIGATOR);
        Cat(1).transform.position = new Vector3(20, 0.5f, 0);
        Run("axis 0 AimX 1", "wait 1", "press 0 RightFire", "wait 0.5");
        // With the rival at x 20, out of reach, the beam ends at the weapon's position plus its
        // range.
        Assert.Equal(beam.transform.position.x + beam.range, beam.lineRenderer.positions[1].x, 1);
        Assert.Equal(10, Cat(1).hp);
    }

    [Fact]
    public void TestWeaponFiresABulletThatFliesAndExpires() {
        Match();
        var cat = Cat(0);
        // The prefab sits under an inactive holder so it serves only as a template, and the mount
        // stays inactive until its fields are set.
        var holder = new GameObject("Holder");
        holder.SetActive(false);
        var prefab = new GameObject("TestBullet");
        prefab.transform.parent = holder.transform;
        var bullet = prefab.AddComponent<CatBullet_Test>();
        bullet.catRigidbody = prefab.AddComponent<Rigidbody>();
        bullet.catRigidbody.useGravity = false;
        bullet.speed = 5;
        bullet.duration = 1;
        var mount = new GameObject("TestWeapon");
        mount.SetActive(false);
        mount.transform.parent = cat.transform;
        var weapon = mount.AddComponent<CatComponent_Weapon_Test>();
        weapon.catBullet = bullet;
        weapon.linkedSprite = mount.AddComponent<SpriteRenderer>();
        mount.SetActive(true);
        weapon.Attach(cat);
        // Listing it among the right weapons lets RightFire reach it.
        cat.rightWeapons.Add(weapon);
        Run("axis 0 AimY 1", "wait 1", "press 0 RightFire", "wait 0.5");
        var shot = GameObject.Find("TestBullet(Clone)").transform.position - cat.transform.position;
        // Speed 5 for 0.5 s puts the bullet about 2.5 ahead along z, where AimY points; after 1.1
        // s its duration of 1 has passed.
        Assert.InRange(shot.z, 2, 3);
        Run("wait 0.6");
        Assert.True(GameObject.Find("TestBullet(Clone)") == null);
    }

    [Fact]
    public void ADroppedWeaponLandsAsAPickupThatACatPicksUp() {
        Run("click Play", "wait 0.05");
        var cat = Cat(0);
        foreach (var p in Object.FindObjectsOfType<CatComponent_Trigger>()) {
            // While falling, each pickup is near height 3.5.
            Assert.Equal(3.5f, p.transform.position.y, 0);
            var models = new[] { p.hairCannon, p.superGattigator, p.dryFoodzy };
            // The model list follows the enum order, so only the model at the type's index may be
            // active.
            Assert.Equal(new[] { models[(int)p.catComponentType] }, models.Where(m => m.activeSelf));
        }
        Run("wait 4");
        var pickup = Object.FindObjectsOfType<CatComponent_Trigger>().First(p => p.transform.position.x < 0);
        // Once landed, a pickup is a kinematic trigger at height 0.5.
        Assert.Equal(CatComponent_Trigger.CatComponentState.TRIGGER, pickup.state);
        Assert.True(pickup.catCollider.isTrigger && pickup.catRigidbody.isKinematic);
        Assert.Equal(0.5f, pickup.transform.position.y, 2);
        var type = pickup.catComponentType;
        var free = cat.rightWeapons.Concat(cat.leftWeapons).Count(w => w.catComponentType == type && w.isActiveAndEnabled);
        // Steers cat 0 toward the pickup for at most 300 frames, stopping once it is destroyed.
        for (int i = 0; i < 300 && pickup; i++) {
            var to = (pickup.transform.position - cat.transform.position).normalized;
            Run($"axis 0 MoveX {to.x}", $"axis 0 MoveY {to.z}", "wait 0.0167");
        }
        Assert.True(pickup == null);
        Assert.True(cat.rightWeapons.Concat(cat.leftWeapons).Count(w => w.catComponentType == type && w.isActiveAndEnabled) > free);
    }

    [Fact]
    public void PickupReEnablesTheRightSideFirstAndNothingWhenNoneIsFree() {
        Match(CatComponentType.DRY_FOODZY);
        var cat = Cat(0);
        // Slot 0 on each side holds a Dry Foodzy: the first add fills the right, the second the
        // left, and a third with neither free changes nothing.
        Assert.True(cat.rightWeapons[0].isActiveAndEnabled && !cat.leftWeapons[0].isActiveAndEnabled);
        cat.AddComponent(CatComponentType.DRY_FOODZY);
        Assert.True(cat.leftWeapons[0].isActiveAndEnabled);
        cat.AddComponent(CatComponentType.DRY_FOODZY);
        Assert.Equal(2, cat.rightWeapons.Concat(cat.leftWeapons).Count(w => w.isActiveAndEnabled));
    }

    [Fact]
    public void AHitCostsHpDropsAWeaponAndAtZeroEndsTheMatch() {
        Match(CatComponentType.DRY_FOODZY);
        foreach (var type in new[] { CatComponentType.HAIR_CANNON, CatComponentType.SUPER_CATTIGATOR }) Cat(1).AddComponent(type);
        Run("axis 0 AimX 1", "wait 1", "press 0 RightFire", "wait 0.3");
        Assert.Equal(8, Cat(1).hp);
        // Cat 1 holds two right weapons; the hit disables one and drops a single pickup.
        Assert.Single(Cat(1).rightWeapons, w => w.isActiveAndEnabled);
        Assert.Single(Object.FindObjectsOfType<CatComponent_Trigger>());
        Assert.True(Cat(1).uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("hit"));
        Assert.Equal(1, Count("sound: grunt1") + Count("sound: grunt2"));
        Cat(1).hp = 2;
        // Waiting 2.5 s lets the hit animation end; the next burst then takes the last two hp and
        // ends the match.
        var output = Run("release 0 RightFire", "wait 2.5", "press 0 RightFire", "wait 0.5");
        Assert.Contains("\nMIAOOOO", output);
        Assert.Contains("scene: SlideShow_Ending", output);
    }

    [Fact]
    public void NoDamageWhileTheHitAnimationPlays() {
        Match();
        // The second hit lands during the hit animation and costs nothing; after 0.6 s hits count
        // again.
        Cat(1).OnHitSuffered(1);
        Cat(1).OnHitSuffered(1);
        Assert.Equal(9, Cat(1).hp);
        Run("wait 0.6");
        Cat(1).OnHitSuffered(1);
        Assert.Equal(8, Cat(1).hp);
    }

    [Fact]
    public void TheOwnerIsNeverHurtByItsPelletsBlastOrBeam() {
        Match(CatComponentType.DRY_FOODZY, CatComponentType.HAIR_CANNON, CatComponentType.SUPER_CATTIGATOR);
        // No aim is set, and the owner keeps full hp after pellets, a cannon blast and a beam.
        Run("press 0 RightFire", "wait 0.5", "release 0 RightFire", "wait 3");
        Assert.Equal(new[] { 10, 1, 1 }, new[] { Count("sound: pew"), Count("sound: cannon"), Count("sound: beam") });
        Assert.True(GameObject.Find("Blast(Clone)"));
        Assert.Equal(10, Cat(0).hp);
    }
}
