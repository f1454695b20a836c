/*
 * Drives the hero through the built level by setting stick axes and calling button and
 * animation-event methods directly. It then checks the hero's position,
 * FlyingManager.playerCurrentState, the static flags on PlayerInputCtrl and RopeController,
 * animator parameters and saved PlayerPrefs. Every fact builds the level through Level or
 * SwingToWall and advances time only with Level.Play, so each asserted figure is a total over
 * those steps.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 13 to 19: the hero in the whole level, driven by the stick, the buttons and the animation events.
/// </summary>
public class HeroTests : GameTest
{
    [Fact]
    public void RopeLiftsTheHeroSwingsItToTheWallFacingItAndHandsOverToClimbing()
    {
        Level.Build();
        Level.Play(0.1f);
        PlayerCtrl player = Find<PlayerCtrl>();
        RopeRay rope = Find<RopeRay>();
        // Facing along -x, the throw meets nothing: the state stays Normal and isRope stays false.
        rope.transform.rotation = Quaternion.Euler(0, -90, 0);
        rope.ThrowRope();
        Assert.Equal(State.Normal, FlyingManager.playerCurrentState);
        Assert.False(PlayerInputCtrl.isRope);

        // From the north-west the rope meets the building's north face at a slant.
        player.transform.position = new Vector3(10, 0, 42);
        rope.transform.position = new Vector3(10, 3, 40);
        // LookRotation((10,0,-10)) aims halfway between +x and -z. From (10,3,40) the ray runs ten
        // units each way, which gives the expected target (20,3,30) at the throw height of 3.
        rope.transform.rotation = Quaternion.LookRotation(new Vector3(10, 0, -10));
        rope.ThrowRope();
        Assert.True(PlayerCtrl.targetPosition == new Vector3(20, 3, 30));
        // Half a second later the hero is above the anchor height, the rope and blur are on, and
        // the camera-rotate control and player UI are gone.
        Level.Play(0.5f);
        Assert.True(player.transform.position.y > 3);
        Assert.True(PlayerInputCtrl.isRope && rope.rope.activeSelf && rope.motionBlurEffect.enabled);
        Assert.False(Find<UIManager>().rotateCamera.activeSelf);
        Assert.False(GameObject.Find("Player UI Controller"));
        // After handover the hero stands 0.5 to 2.5 out from the z = 30 face, facing -z into it,
        // with the rope put away and both rope flags cleared.
        PlayUntilClimbing();
        Assert.True(PlayerInputCtrl.isClimbing);
        Assert.InRange(player.transform.position.z, 30.5f, 32.5f);
        Assert.True(Vector3.Distance(player.transform.forward, new Vector3(0, 0, -1)) < 1e-3f);
        Assert.False(rope.rope.activeSelf || PlayerInputCtrl.isRope || RopeController.isRopeCreated);
    }

    [Fact]
    public void ClimbUpAndDownPinnedByIkThenOverOntoTheRoof()
    {
        PlayerCtrl player = SwingToWall();
        Transform hero = player.transform;
        Animator anim = player.myAnim;
        float y = hero.position.y;
        // Full stick down for 0.5 s lowers the hero by 0.5. IK pins the left hand and right foot
        // at full weight on x = 15.
        Input.SetAxis("Vertical", -1);
        Level.Play(0.5f);
        Assert.Equal(y - 0.5f, hero.position.y, 2);
        Assert.Equal(1, anim.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(15, anim.GetIKPosition(AvatarIKGoal.LeftHand).x, 3);
        Assert.Equal(15, anim.GetIKPosition(AvatarIKGoal.RightFoot).x, 3);
        Input.SetAxis("Vertical", 1);
        // Climbs until isClimbing drops, capped at 100 steps of 0.1 s.
        for (int i = 0; i < 100 && PlayerInputCtrl.isClimbing; i++)
            Level.Play(0.1f);
        Assert.True(hero.position.y > y + 3);
        Input.SetAxis("Vertical", 0);
        // Three seconds with the stick released finish the move onto the roof, restoring Normal
        // state, the controller and camera control.
        Level.Play(3f);
        Assert.Equal(State.Normal, FlyingManager.playerCurrentState);
        Assert.True(hero.position.y > 10);
        Assert.True(player.characterController.enabled && Find<UIManager>().rotateCamera.activeSelf);
        Assert.False(anim.GetBool("isClimbing"));
        // Walking right on the roof for 1 s keeps x between 15 and 25.
        Input.SetAxis("Horizontal", 1);
        Level.Play(1f);
        Assert.InRange(hero.position.x, 15f, 25f);
    }

    [Fact]
    public void FeetOnTheFloorEndAClimb()
    {
        PlayerCtrl player = SwingToWall();
        Input.SetAxis("Vertical", -1);
        // Capped at 300 steps of 0.02 s; the extra 0.1 s lets the end settle before the checks.
        for (int i = 0; i < 300 && FlyingManager.playerCurrentState == State.Climbing; i++)
            Level.Play(0.02f);
        Level.Play(0.1f);
        Assert.Equal(State.Normal, FlyingManager.playerCurrentState);
        Assert.False(PlayerInputCtrl.isClimbing);
        Assert.False(player.myAnim.GetBool("isClimbing"));

        // A rope thrown just after the climb ended flies on; the climb's end does not reset it.
        Find<RopeRay>().ThrowRope();
        Level.Play(1f);
        Assert.Equal(State.Flying, FlyingManager.playerCurrentState);
    }

    [Fact]
    public void BodyOnTheFloorEndsAFlight()
    {
        Level.Build();
        Level.Play(0.1f);
        PlayerCtrl player = Find<PlayerCtrl>();
        Find<RopeRay>().ThrowRope();
        Level.Play(0.1f);
        Assert.Equal(State.Flying, FlyingManager.playerCurrentState);
        // Dropping the flying body to y = -0.8 turns Flying into Climbing within one 0.02 s step.
        player.transform.position = new Vector3(player.transform.position.x, -0.8f, 0);
        Level.Play(0.02f);
        Assert.Equal(State.Climbing, FlyingManager.playerCurrentState);
    }

    [Fact]
    public void StickWalksAndRunsTheHeroInMeleeAndCombatMode()
    {
        Level.Build();
        PlayerCtrl player = Find<PlayerCtrl>();
        Animator anim = player.myAnim;
        // At stick -0.3 for 1 s the hero moves 1.2 along -z. MeleeType takes the stick's size, 0.3
        // here and 1 at full, and falls to 0 with Melee off at rest.
        Input.SetAxis("Vertical", -0.3f);
        Level.Play(1f);
        Assert.Equal(-1.2f, player.transform.position.z, 2);
        Assert.True(Vector3.Distance(player.transform.forward, new Vector3(0, 0, -1)) < 1e-3f);
        Assert.True(anim.GetBool("Melee"));
        Assert.Equal(0.3f, anim.GetFloat("MeleeType"), 3);
        Input.SetAxis("Vertical", -1);
        Level.Play(0.1f);
        Assert.Equal(1, anim.GetFloat("MeleeType"));
        Input.SetAxis("Vertical", 0);
        Level.Play(0.1f);
        Assert.False(anim.GetBool("Melee"));
        Assert.Equal(0, anim.GetFloat("MeleeType"));

        // In combat mode CombatType reads 1 at -0.3, 2 at full and 0 at rest. The second argument
        // shows as 2 in WalkType, RunType and IdleType.
        player.ChangePlayerMode(1, 2);
        Input.SetAxis("Vertical", -0.3f);
        Level.Play(0.1f);
        Assert.Equal(1, anim.GetFloat("CombatType"));
        Assert.Equal(2, anim.GetFloat("WalkType"));
        Input.SetAxis("Vertical", -1);
        Level.Play(0.1f);
        Assert.Equal(2, anim.GetFloat("CombatType"));
        Assert.Equal(2, anim.GetFloat("RunType"));
        Input.SetAxis("Vertical", 0);
        Level.Play(0.1f);
        Assert.Equal(0, anim.GetFloat("CombatType"));
        Assert.Equal(2, anim.GetFloat("IdleType"));
    }

    [Fact]
    public void MeleeEventsArmTheCollidersAndABatBlowProvokesTheEnemy()
    {
        Level.Build();
        Level.Play(1f);
        PlayerCtrl player = Find<PlayerCtrl>();
        player.punch(true);
        player.kick(true);
        player.evade();
        Assert.True(player.myAnim.GetBool("Punch") && player.myAnim.GetBool("Kick") && player.myAnim.GetBool("Evading"));
        // Each Active event enables its own limb collider and each Disable event turns it off.
        player.PunchRightEventActive();
        player.PunchLeftEventActive();
        player.KickRightEventActive();
        player.KickLeftEventActive();
        Assert.True(player.RightHandCollider.enabled && player.LeftHandCollider.enabled && player.RightFootCollider.enabled && player.LeftFootCollider.enabled);
        player.PunchRightEventDisable();
        player.PunchLeftEventDisable();
        player.KickRightEventDisable();
        player.KickLeftEventDisable();
        Assert.False(player.RightHandCollider.enabled || player.LeftHandCollider.enabled || player.RightFootCollider.enabled || player.LeftFootCollider.enabled);

        Transform enemy = GameObject.FindGameObjectWithTag("Enemy").transform;
        // The hero stands 2.9 behind the enemy, facing it. Standing there does not alert it, but
        // one bat event sets both IsAlerted and Hit.
        player.transform.position = enemy.position + new Vector3(0, 0, -2.9f);
        player.transform.rotation = Quaternion.identity;
        Level.Play(0.1f);
        Assert.False(enemy.GetComponent<GenericController>().IsAlerted);
        player.BatEventActive();
        Level.Play(0.1f);
        Assert.True(enemy.GetComponent<GenericController>().IsAlerted);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Hit"));
        player.BatEventDisactive();
        Assert.False(player.BatCollider.enabled);
    }

    [Fact]
    public void PickupsAreRecordedTheFirstEquippedAndTheGunShootsGangsters()
    {
        Level.Build();
        PlayerCtrl player = Find<PlayerCtrl>();
        GunCS gun = player.gun;
        Input.SetAxis("Horizontal", 1);
        // A second of walking right collects the gun: its flag is saved and slot 2 alone is shown.
        Level.Play(1f);
        GameObject gunPickup = GameObject.Find("GunWeapon");
        Assert.Equal(1, PlayerPrefs.GetInt("GetGunWeapon"));
        Assert.False(gunPickup.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(2, player.ShootTypeIndex);
        Assert.True(gun.weapons[2].activeSelf);
        Assert.False(gun.weapons[0].activeSelf);
        Input.SetAxis("Horizontal", -1);
        // Walking back collects the bat, but slot 2 stays equipped.
        Level.Play(2.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("GetBatWeapon"));
        Assert.Equal(2, player.ShootTypeIndex);
        Assert.False(gunPickup.activeSelf);
        Input.SetAxis("Horizontal", 0);

        // Slot 0, the bat, fires nothing; the gun hits the gangster ahead of it.
        Transform enemy = GameObject.FindGameObjectWithTag("Enemy").transform;
        player.transform.position = enemy.position + new Vector3(0, 0, -6);
        player.transform.rotation = Quaternion.identity;
        // Slot 0 leaves Hit off after 0.5 s, while slot 2 sets it from six units away.
        player.SwitchMyWeapon(0, 0);
        player.shoot(true);
        Level.Play(0.5f);
        Assert.False(enemy.GetComponent<Animator>().GetBool("Hit"));
        player.SwitchMyWeapon(2, 2);
        player.shoot(true);
        Level.Play(0.5f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Hit"));
        player.shoot(false);

        player.ChangePlayerMode(1, 2);
        Assert.True(player.CombatMode && gun.weapons[2].activeSelf);
        // A second call with the same arguments leaves combat mode and hides all three weapons.
        player.ChangePlayerMode(1, 2);
        Assert.False(player.CombatMode || gun.weapons[0].activeSelf || gun.weapons[1].activeSelf || gun.weapons[2].activeSelf);

        // EngineLoop.Clear keeps PlayerPrefs, so the rebuilt hero returns with slot 2.
        EngineLoop.Clear();
        Level.Build();
        Level.Play(0.1f);
        Assert.Equal(2, Find<PlayerCtrl>().ShootTypeIndex);
    }

    [Fact]
    public void GroundJumpEndsOnTheFloorAndARoofJumpFliesThenLands()
    {
        Level.Build();
        Level.Play(0.1f);
        PlayerCtrl player = Find<PlayerCtrl>();
        ETCButton button = GameObject.Find("Jump Button").GetComponent<ETCButton>();
        // A ground jump uses gravity 9.2 and turns the nav agent off until landing within 1.1 s.
        player.JumpUp(button);
        Assert.True(player.isJump);
        Assert.False(player.navMeshAgent.enabled);
        Assert.Equal(9.2f, button.axis.gravity);
        Level.Play(1.1f);
        Assert.False(player.isJump);
        Assert.True(player.navMeshAgent.enabled);

        // From y = 8 the jump uses gravity 6 and a root-motion JumpFly. It lands between 0 and 1
        // within 2 s, and isJump clears a second later.
        player.transform.position = new Vector3(0, 8, -5);
        player.JumpUp(button);
        Assert.Equal(6f, button.axis.gravity);
        Level.Play(0.1f);
        Assert.True(player.myAnim.GetBool("JumpFly") && player.myAnim.applyRootMotion);
        Level.Play(2f);
        Assert.InRange(player.transform.position.y, 0f, 1f);
        Assert.False(player.myAnim.applyRootMotion);
        Assert.True(player.myAnim.GetBool("JumpFlyLand"));
        Level.Play(1f);
        Assert.False(player.isJump);
    }

    [Fact]
    public void HitsLowerTheBarAndTheHeroDiesWhenNoHealthIsLeft()
    {
        Level.Build();
        Level.Play(0.1f);
        PlayerCtrl player = Find<PlayerCtrl>();
        GameObject bar = GameObject.Find("Health Bar");
        // After 30 damage the bar scale is 0.7, or 1 - 30/100. A further 70 reaches zero and sets
        // death and the game-over panel.
        player.Damage(30);
        Assert.Equal(0.7f, bar.transform.localScale.x, 3);
        Assert.False(player.getDeathInfo());
        player.Damage(70);
        Assert.True(player.getDeathInfo() && player.myAnim.GetBool("Death"));
        Assert.True(Find<UIManager>().gameOverPanel.activeSelf);
        // A destroyed Unity object compares false: the bar goes within 0.1 s and the hero after 2
        // s more.
        Level.Play(0.1f);
        Assert.False(bar);
        Assert.True(player);
        Level.Play(2f);
        Assert.False(player);
    }
}
