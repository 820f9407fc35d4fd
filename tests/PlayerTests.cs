/*
 * Tests the player controller, its animation and combat scripts, CharacterPhysics, Health with its
 * bar and death, contact damage, knockback and reflection, and the sword and shield zones. Most
 * tests start from SceneTest.Player, whose Controller has moveSpeed 10, airMoveSpeed 1, jumpSpeed
 * 5 and restiness 0.5. The player's first child is the Sprite object holding the Animator,
 * CharAnimScript and CharCombatAnimScript, and AnimatorOf finds it. Input comes through
 * Engine.axes, Engine.held and Engine.mousePosition, and assertions read velocities, animator
 * parameters, HP and zone positions after Engine.Run steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	static readonly Vector3 mouseRight = new Vector3(800, 300, 0);

	static Animator AnimatorOf(GameObject player) {
		return player.GetComponentInChildren<Animator>();
	}

	[Fact]
	public void PlayerIsPushedHarderWhileItsChildTouchesGroundAndJumpsOnce() {
		GameObject player = Player(0, 1.1f);
		// The Sprite child doubles as feet: a thin collider 0.6 below the body's centre is what
		// meets the ground.
		GameObject feet = player.transform.GetChild(0).gameObject;
		feet.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.2f);
		feet.transform.localPosition = new Vector3(0, -0.6f, 0);
		Ground(0, 0);
		Engine.axes["Horizontal"] = 1;
		// Two air steps until the first collision-stay, then a ground step.
		Engine.Run(3);
		// Each step adds airMoveSpeed * fixedStep in the air and moveSpeed * fixedStep on the
		// ground. Two air steps and one ground step give (1 + 1 + 10) * fixedStep.
		Assert.Equal((1 + 1 + 10) * Engine.fixedStep, player.GetComponent<Rigidbody2D>().velocity.x, 4);
		Engine.held.Add("Jump");
		Engine.Run(5);
		// After five steps with Jump held, vy is exactly jumpSpeed 5, so the jump does not
		// accumulate.
		Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.y);
	}

	[Fact]
	public void IdleSpeedIsScaledByRestinessAndAirJumpsAndShieldedInputAreDropped() {
		GameObject player = Player(0, 3);
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(4, 0);
		Engine.held.Add("Jump");
		Engine.Run(2);
		// In the air with no input, vx 4 is scaled by restiness 0.5 on each of two steps: 4 * 0.5
		// * 0.5 = 1. The held Jump does nothing in the air.
		Assert.Equal(1, body.velocity.x);
		player.transform.position = new Vector3(0, 0.9f, 0);
		Ground(0, 0);
		Engine.Run(3);
		// Landing with Jump still held from the air must not jump, so vy stays 0.
		Assert.Equal(0, body.velocity.y);

		Engine.held.Clear();
		Engine.held.Add("Shield");
		Engine.Run(1);
		Engine.held.Add("Jump");
		Engine.axes["Horizontal"] = 1;
		body.velocity = new Vector2(4, 0);
		Engine.Run(3);
		// With Shield held, the push and the jump are dropped and only the restiness scaling acts:
		// 4 * 0.5^3 = 0.5 over three steps.
		Assert.Equal(new Vector2(0.5f, 0), body.velocity);
	}

	[Fact]
	public void PlayerAnimationShowsRunningAndJumpingAndFacesTheMouse() {
		GameObject player = Player();
		Animator animator = AnimatorOf(player);
		Engine.axes["Horizontal"] = -1;
		Engine.mousePosition = mouseRight;
		Engine.held.Add("Jump");
		Engine.Run(1);
		Assert.True(animator.GetBool("moving"));
		// Jump state is 1 while rising, 2 once vy is negative, and 0 at rest.
		Assert.Equal(1, animator.GetInteger("jump state"));
		// Facing follows the mouse, not the run direction: running left with the cursor at
		// mouseRight still faces right, with localScale.x 1.
		Assert.True(animator.GetComponent<CharAnimScript>().facingRight);
		Assert.Equal(1, animator.transform.localScale.x);
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
		Engine.Run(1);
		Assert.Equal(2, animator.GetInteger("jump state"));
		player.GetComponent<Rigidbody2D>().velocity = new Vector2();
		Engine.axes.Clear();
		Engine.mousePosition = new Vector3();
		Engine.Run(1);
		Assert.False(animator.GetBool("moving"));
		Assert.Equal(0, animator.GetInteger("jump state"));
		Assert.False(animator.GetComponent<CharAnimScript>().facingRight);
		// With the cursor at (0, 0), left of the player, it faces left and localScale.x is -1.
		Assert.Equal(-1, animator.transform.localScale.x);
	}

	[Fact]
	public void CombatInputHoldsTheShieldAndTriggersTheAttackOnce() {
		Animator animator = AnimatorOf(Player());
		Engine.held.Add("Shield");
		Engine.held.Add("Attack");
		Engine.Run(1);
		// Both flags are set on the first step.
		Assert.True(animator.GetBool("shield"));
		Assert.True(animator.GetBool("attack"));
		Engine.Run(1);
		Assert.True(animator.GetBool("shield"));
		// Shield stays true while held, but attack is false on the next step even though Attack is
		// still held.
		Assert.False(animator.GetBool("attack"));
	}

	[Fact]
	public void DeadPlayerNeitherRunsNorTurnsNorFights() {
		GameObject player = Player();
		Animator animator = AnimatorOf(player);
		Engine.Run(1);
		// HP drops to 0 after one step, so the next step's run, aim, shield and attack input must
		// all be ignored and facingRight stays false.
		player.GetComponent<Health>().HP = 0;
		Engine.axes["Horizontal"] = 1;
		Engine.mousePosition = mouseRight;
		Engine.held.Add("Shield");
		Engine.held.Add("Attack");
		Engine.Run(1);
		Assert.False(animator.GetBool("moving"));
		Assert.False(animator.GetComponent<CharAnimScript>().facingRight);
		Assert.False(animator.GetBool("shield"));
		Assert.False(animator.GetBool("attack"));
	}

	[Fact]
	public void DragScalesSpeedByAirDragThenByGroundDragWhileTouching() {
		Rigidbody2D body = Make<Rigidbody2D>("Body", 0, 0.9f);
		body.gameObject.AddComponent<BoxCollider2D>();
		CharacterPhysics physics = body.gameObject.AddComponent<CharacterPhysics>();
		physics.airDrag = 0.5f;
		physics.groundDrag = 0.1f;
		body.velocity = new Vector2(10, 0);
		Ground(0, 0);
		// Two air steps until the first collision-stay, then a ground step.
		Engine.Run(3);
		// airDrag 0.5 applies on two air steps, then groundDrag 0.1 once touching: 10 * 0.5 * 0.5
		// * 0.1 = 0.25.
		Assert.Equal(10 * 0.5f * 0.5f * 0.1f, body.velocity.x, 4);
	}

	[Fact]
	public void HealthBarShowsAfterChangesAndDeathShowsItsSpriteThenDestroys() {
		Health health = Mortal("Enemy");
		health.barBackground = Blank(1, 1);
		health.barLength = 2;
		health.timeToDisplayAfterChange = 1;
		health.deathTime = 1;
		health.deathSprite = Blank(1, 1);
		Animator animator = AnimatorOf(health.gameObject);
		Engine.Run(1);
		health.HP = 5;
		Engine.Run(1);
		// Mortal gave outline and background one shared sprite. The test's new barBackground
		// singles out the fill renderer.
		SpriteRenderer fill = Object.FindObjectsOfType<SpriteRenderer>().Single(r => r.sprite == health.barBackground);
		Assert.True(fill.enabled);
		// The fill width is barLength * 0.94 * HP / StartingHealth: 2 * 0.94 * 5 / 10 = 0.94.
		Assert.Equal(2 * 0.94f * 5 / 10, fill.bounds.size.x, 4);
		Engine.Run(50);
		// timeToDisplayAfterChange is 1, and the bar must be hidden 50 steps later.
		Assert.False(fill.enabled);

		health.HP = 0;
		Engine.Run(1);
		// Death disables the animator, puts deathSprite on the Sprite child and removes the bar.
		// With deathTime 1, the object must be gone 52 steps later.
		Assert.False(animator.enabled);
		Assert.Same(health.deathSprite, animator.GetComponent<SpriteRenderer>().sprite);
		Assert.True(fill == null);
		Engine.Run(52);
		Assert.True(health == null);
	}

	[Fact]
	public void ContactDamageHitsOncePerImmunityTimeFromItsLayerOnly() {
		Engine.layers[8] = "Enemy";
		Engine.layers[9] = "Weapon";
		Health hero = Mortal("Hero");
		DamageOnCollision touch = hero.gameObject.AddComponent<DamageOnCollision>();
		touch.Layer = "Enemy";
		touch.Damage = 1;
		touch.ImmunityTime = 0.09f;
		touch.EntityToDamage = hero.gameObject;
		DamageOnWeaponHit hit = hero.gameObject.AddComponent<DamageOnWeaponHit>();
		hit.Layer = "Weapon";
		hit.Damage = 2;
		hit.ImmunityTime = 0.25f;
		hit.EntityToDamage = hero.gameObject;
		Make<BoxCollider2D>("Enemy", 0.5f, 0).gameObject.layer = 8;
		Make<BoxCollider2D>("Sword", -0.5f, 0).gameObject.layer = 9;
		Make<BoxCollider2D>("Rock", 0, 0.5f);
		// Enemy hits at 0.1, 0.2 and 0.3 s, a sword hit at 0.26 s.
		Engine.Run(18);
		// The Rock sits on the default layer and must deal nothing, so HP ends at 10 - 3 * 1 - 2 =
		// 5.
		Assert.Equal(10 - 3 * 1 - 2, hero.HP);
	}

	[Fact]
	public void KnockbackSetsItsVelocityAndReflectionScalesTheLastStepsVelocity() {
		Engine.layers[8] = "Enemy";
		Engine.layers[10] = "Wall";
		Rigidbody2D hero = Make<Rigidbody2D>("Hero");
		hero.gameObject.AddComponent<BoxCollider2D>();
		KnockbackOnCollision knockback = hero.gameObject.AddComponent<KnockbackOnCollision>();
		knockback.KnockbackVelocity = new Vector2(-22, 6);
		knockback.ToManipulate = hero;
		knockback.InteractionLayer = "Enemy";
		Make<BoxCollider2D>("Enemy", 0.5f, 0).gameObject.layer = 8;
		Rigidbody2D ball = Make<Rigidbody2D>("Ball", 10, 0);
		ball.gameObject.AddComponent<BoxCollider2D>();
		ReflectVelocityOnCollision reflect = ball.gameObject.AddComponent<ReflectVelocityOnCollision>();
		reflect.KnockbackVelocityRatio = new Vector2(-1, 0.5f);
		reflect.ToManipulate = ball;
		reflect.InteractionLayer = "Wall";
		ball.velocity = new Vector2(4, -2);
		Make<BoxCollider2D>("Wall", 11.05f, 0).gameObject.layer = 10;
		Engine.Run(1);
		// Knockback replaces the hero's velocity with KnockbackVelocity.
		Assert.Equal(new Vector2(-22, 6), hero.velocity);
		// Reflection scales the ball's velocity component-wise by (-1, 0.5): (4, -2) becomes (-4,
		// -1).
		Assert.Equal(new Vector2(-4, -1), ball.velocity);
	}

	[Fact]
	public void KnockbackAndDamageIgnoreOtherAndUnknownLayers() {
		Engine.layers[8] = "Enemy";
		Health hero = Mortal("Hero");
		KnockbackOnCollision knockback = hero.gameObject.AddComponent<KnockbackOnCollision>();
		knockback.ToManipulate = hero.rigidbody2D;
		knockback.KnockbackVelocity = new Vector2(-22, 6);
		knockback.InteractionLayer = "Enemy";
		DamageOnCollision touch = hero.gameObject.AddComponent<DamageOnCollision>();
		// "Enemies" names no layer, and the Rock is on the default layer, not Enemy, so neither
		// script may act.
		touch.Layer = "Enemies";
		touch.Damage = 1;
		touch.EntityToDamage = hero.gameObject;
		Make<BoxCollider2D>("Rock", 0.5f, 0);
		Engine.Run(5);
		Assert.Equal(new Vector2(), hero.rigidbody2D.velocity);
		Assert.Equal(10, hero.HP);
	}

	// A zone on the player's right at its rest offset.
	static T Zone<T>(GameObject player, float x) where T : Collider2D, new() {
		T zone = Make<T>("Zone");
		zone.transform.parent = player.transform;
		zone.transform.localPosition = new Vector3(x, 0, 0);
		return zone;
	}

	[Fact]
	public void SwordZoneIsPlantedOnTheFacingSideDuringTheAttackThenEasedOut() {
		GameObject player = Player();
		CircleCollider2D zone = Zone<CircleCollider2D>(player, 1.5f);
		// The Weapon's hitZone is the zone it sits on, and it is disabled outside the attack.
		zone.gameObject.AddComponent<Weapon>().hitZone = zone;
		Engine.Run(1);
		Assert.False(zone.enabled);
		AnimatorOf(player).Play("CombatAttack");
		Engine.Run(1);
		Assert.True(zone.enabled);
		// Facing left with the mouse at the origin, the zone moves to the left side. It is
		// expected at -0.5 - 4 * fixedStep after one step and at -1.5 after 20 more.
		Assert.Equal(-0.5f - 4 * Engine.fixedStep, zone.transform.localPosition.x, 4);
		Engine.Run(20);
		Assert.Equal(-1.5f, zone.transform.localPosition.x);
		AnimatorOf(player).Play("Idle");
		Engine.Run(1);
		// Leaving the attack state disables the zone again.
		Assert.False(zone.enabled);
	}

	[Fact]
	public void ShieldZoneIsOnTheFacingSideWhileHeldWithMirroredKnockback() {
		GameObject player = Player();
		BoxCollider2D zone = Zone<BoxCollider2D>(player, 0.8f);
		KnockbackOnCollision knockback = zone.gameObject.AddComponent<KnockbackOnCollision>();
		zone.gameObject.AddComponent<Shield>().shieldZone = zone;
		Engine.mousePosition = mouseRight;
		Engine.Run(1);
		Assert.False(zone.enabled);
		Assert.Equal(0.8f, zone.transform.localPosition.x);
		// Facing right, the zone is disabled at its rest offset 0.8. Its knockback reads (-22, 6)
		// though this test never set it.
		Assert.Equal(new Vector2(-22, 6), knockback.KnockbackVelocity);
		AnimatorOf(player).Play("CombatShieldHold");
		Engine.mousePosition = new Vector3();
		Engine.Run(1);
		Assert.True(zone.enabled);
		Assert.Equal(-0.8f, zone.transform.localPosition.x);
		// Holding the shield while facing left enables the zone, mirrors it to -0.8 and flips the
		// knockback's x to 22.
		Assert.Equal(new Vector2(22, 6), knockback.KnockbackVelocity);
	}
}
