/*
 * Plays the match through pad commands and checks tinting, weapon drops, movement, aim, facing,
 * animation, recoil and camera placement. Most tests call Match first, which waits out the drops
 * and removes the pickups, so cat 0 holds only the weapons given to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : Game {
    [Fact]
    public void CatsWakeInTheirColoursAndDropSixWeapons() {
        Run("click Play", "wait 0.05");
        foreach (var cat in new[] { Cat(0), Cat(1) }) {
            var color = cat.catPlayerColor.ToString();
            // Each renderer, the aim sprite and the beam colours of the left gattinator at index 2
            // follow the cat's player colour, the beam at twice its value.
            Assert.All(cat.uselessZagoObject.GetComponent<CatStylist>().renderers, r => Assert.Equal(color, r.color.ToString()));
            Assert.Equal(color, cat.catModule_AimSprite.color.ToString());
            var gattinator = (CatComponent_Weapon_SuperGattinator3000)cat.leftWeapons[2];
            Assert.Equal((cat.catPlayerColor * 2).ToString(), gattinator.lineRenderer.startColor.ToString());
            Assert.Equal((cat.catPlayerColor * 2).ToString(), gattinator.endParticles.startColor.ToString());
            Assert.All(cat.rightWeapons.Concat(cat.leftWeapons), w => Assert.Same(cat, w.myCat));
        }
        // Two pickups exist at 0.05 s and six by 0.55 s; twelve drop sounds are heard by 1.1 s,
        // and cat 0 then has every weapon disabled.
        Assert.Equal(2, Object.FindObjectsOfType<CatComponent_Trigger>().Length);
        Run("wait 0.5");
        Assert.Equal(6, Object.FindObjectsOfType<CatComponent_Trigger>().Length);
        Run("wait 0.55");
        Assert.Equal(12, Count("sound: drop"));
        Assert.DoesNotContain(Cat(0).rightWeapons.Concat(Cat(0).leftWeapons), w => w.isActiveAndEnabled);
    }

    [Fact]
    public void PadMovesAndAimsTheCat() {
        Match();
        var cat = Cat(0);
        Run("axis 0 MoveX 1", "axis 0 AimX 1", "wait 1");
        // After a second at full stick the cat exceeds speed 5 and faces right with scale x of -1,
        // and the walk animation runs at a tenth of its speed.
        Assert.True(cat.catRigidbody.velocity.x > 5 && cat.transform.position.x > -1);
        Assert.True(cat.lerpedAimVector.x > 0.99f);
        Assert.Equal(1, cat.catModule_Aim.transform.forward.x, 3);
        Assert.Equal(-1, cat.uselessZagoObject.transform.localScale.x);
        Assert.True(cat.uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("walk_weapon"));
        Assert.Equal(cat.catRigidbody.velocity.magnitude * 0.1f, cat.uselessZagoAnimator.speed, 3);
        Run("axis 0 MoveX 0", "wait 3");
        Assert.Equal(0, cat.catRigidbody.velocity.magnitude);
        Assert.True(cat.uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle"));
    }

    [Fact]
    public void MoveAndAimIgnoreTheDeadZone() {
        Match();
        var cat = Cat(0);
        var start = cat.transform.position;
        // Axis values of 0.09 lie inside the dead zone, so neither position nor aim changes.
        Run("axis 0 MoveX 0.09", "axis 0 AimX 0.09", "wait 0.5");
        Assert.Equal(start.ToString(), cat.transform.position.ToString());
        Assert.Equal(0, cat.lerpedAimVector.magnitude);
        // Releasing the aim stick keeps the last aim vector instead of returning it to zero.
        Run("axis 0 AimY 1", "wait 0.5", "axis 0 AimY 0");
        var aim = cat.lerpedAimVector;
        Run("wait 0.5");
        Assert.Equal(aim.ToString(), cat.lerpedAimVector.ToString());
    }

    [Fact]
    public void SpriteFlipsToFaceTheAim() {
        Match();
        var zago = Cat(0).uselessZagoObject.transform;
        Run("axis 0 AimX 1", "wait 0.5");
        Assert.Equal(-1, zago.localScale.x);
        // Aiming straight up has x of zero, which keeps the previous facing.
        Run("axis 0 AimX 0", "axis 0 AimY 1", "wait 0.5");
        Assert.Equal(-1, zago.localScale.x);
        Run("axis 0 AimX -1", "wait 0.5");
        Assert.Equal(1, zago.localScale.x);
    }

    [Fact]
    public void WalkingAgainstTheAimPlaysTheWalkBack() {
        Match();
        var animator = Cat(0).uselessZagoAnimator;
        Run("axis 0 MoveX 1", "axis 0 AimX -1", "wait 0.5");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("walk_back_weapon"));
        var time = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        // Turning the aim switches to the forward walk within one frame without restarting the
        // clip's normalized time.
        Run("axis 0 AimX 1", "wait 0.0167");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("walk_weapon"));
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= time);
    }

    [Fact]
    public void FireShootsRecoilsAndReachesTheActiveWeaponsOfThatSide() {
        Match(CatComponentType.SUPER_CATTIGATOR);
        var cat = Cat(0);
        Run("axis 0 AimX 1", "wait 1");
        Run("press 0 RightFire", "wait 0.0167");
        Assert.True(cat.uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("shot"));
        // Recoil pushes opposite the aim: with aim x near 1, velocity x is about -0.16666.
        Assert.Equal(-cat.lerpedAimVector.x * 0.16666f, cat.catRigidbody.velocity.x, 4);
        var right = (CatComponent_Weapon_SuperGattinator3000)Weapon(0, CatComponentType.SUPER_CATTIGATOR);
        var left = (CatComponent_Weapon_SuperGattinator3000)cat.leftWeapons[2];
        Assert.True(right.lineRenderer.enabled);
        Assert.False(left.lineRenderer.enabled);
        // The left gattinator is still disabled from the drops, so LeftFire leaves its beam off.
        Run("press 0 LeftFire", "wait 0.1");
        Assert.False(left.lineRenderer.enabled);
        Run("axis 0 MoveX 1", "wait 0.5");
        var speed = cat.catRigidbody.velocity.x;
        // A fresh LeftFire press cuts the running speed below 55% within one frame even with no
        // beam on that side, and releasing RightFire turns the right beam off.
        Run("release 0 RightFire", "release 0 LeftFire", "press 0 LeftFire", "wait 0.0167");
        Assert.True(cat.catRigidbody.velocity.x < speed * 0.55f);
        Assert.False(right.lineRenderer.enabled);
    }

    [Fact]
    public void CameraFollowsTheMeanOfTheCats() {
        Match();
        // Only cat 1 moves; the rig sits 40 above and 40 behind the cats' midpoint.
        Run("axis 1 MoveY 1", "wait 1");
        var mean = (Cat(0).transform.position + Cat(1).transform.position) / 2;
        Assert.Equal(new Vector3(mean.x, 40, mean.z - 40).ToString(), GameObject.Find("CameraRig").transform.position.ToString());
    }
}
