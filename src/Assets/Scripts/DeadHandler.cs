/*
 * Handles the player's death and respawn. playerDead, skipped once the goal is reached, fires the
 * haptic and playerDied event, then hides the player behind a particle burst through playerKill.
 * After 0.3 s the player glides back to the spot it held in Awake. It is then rebuilt in parallel
 * by build particles, a scale-up from zero and a trail fade. One second into the rebuild,
 * inSpawnMode(false) restores physics, particles, shadow and movement, then raises resetScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeadHandler : MonoBehaviour {

    GoalTrigger goal;
    private float drag;
    private TrailRenderer trail;
    private SpriteRenderer render;
    public bool dead;
    public bool onWayToSpanw;
    /// <summary>
    /// Captured in Awake, before any movement, as the fixed target MovePlayerToStart glides back
    /// to.
    /// </summary>
    private Vector2 startPos;
    private Rigidbody2D rb;
    private CircleCollider2D circleCollider;
    private PlayerMovement pmovement;
    private float gravity;
    private ParticleSystem p;
    private ParticleSystem.EmissionModule emission;
    private VibrationManager vibrations;
    private ParticleSystem.MainModule particle;
    private GameObject playerShadow;

    public delegate void PlayerDead();
    public delegate void ResetThisScene();
    public static ResetThisScene resetScene;
    /// <summary>
    /// The main-module values as authored, read in Start so inSpawnMode(false) can undo
    /// playerKill's overrides of speed 2, gravity 0 and lifetime 5.
    /// </summary>
    float particleStartSpeed;
    float particleGravity;
    float particleLifeTime;
    GameObject buildParticleGo;
    ParticleSystem buildParticles;

    /// <summary>
    /// Static, so subscribers from any object hear every death; invoked only when at least one is
    /// attached.
    /// </summary>
    public static PlayerDead playerDied;

    void Awake() {
        startPos = transform.position;
    }

    void Start()
    {
        vibrations = GameObject.Find("GameManager").GetComponent<VibrationManager>();
        p = GameObject.Find("playerParticle").GetComponent<ParticleSystem>();
        particle = p.main;
        emission = p.emission;
        particleStartSpeed = particle.startSpeed.constant;
        particleGravity = particle.gravityModifier.constant;
        particleLifeTime = particle.startLifetime.constant;
        playerShadow = GameObject.Find("playerShadow");
        trail = gameObject.GetComponent<TrailRenderer>();
        goal = FindObjectOfType<GoalTrigger>();
        render = gameObject.GetComponent<SpriteRenderer>(); 
        rb = GetComponent<Rigidbody2D>();
        pmovement = GetComponent<PlayerMovement>();
        circleCollider = GetComponent<CircleCollider2D>();
        // Gravity and drag are cached once here; respawn restores gravity to this value and
        // playerKill writes this drag back.
        gravity = rb.gravityScale;
        buildParticleGo = GameObject.Find("playerBuildParticle");
        buildParticles = buildParticleGo.GetComponent<ParticleSystem>();
        // Deactivated only after GameObject.Find has located it, since Find does not return
        // inactive objects.
        buildParticleGo.SetActive(false);
        drag = rb.drag;
    }

    public void playerDead()
    {
        // After the level is won, deaths are ignored, so the respawn sequence cannot start.
        if(goal.succes) return;

        if(PlayerPrefs.GetInt("vibration") == 1)
            vibrations.Failure();

        if(playerDied != null)
            playerDied();

        // Gravity and input are cut at once, because playerKill's own changes only land after its
        // first yield.
        rb.gravityScale = 0;
        pmovement.axi = 0;
        inSpawnMode(true);
        // The reset timer runs alongside playerKill rather than after it.
        StartCoroutine(resetPlayer());    
    }

    /// <summary>
    /// True begins the death state. False, reached only at the end of BuildPlayer, restores
    /// everything the death changed.
    /// </summary>
    void inSpawnMode(bool b) {
        if(b) {
            circleCollider.enabled = false;
            StartCoroutine(playerKill()); 
        } else {
            particle.startSpeed = particleStartSpeed;
            particle.startLifetime = particleLifeTime;
            particle.gravityModifier = particleGravity;
            playerShadow.SetActive(true);
            circleCollider.enabled = true;
            rb.gravityScale = gravity;
            rb.freezeRotation = false;
            dead = false;
            pmovement.enabled = true;
            pmovement.torqueEnabled = true;
            pmovement.axisChanged = false;
            // Raised last so resetScene listeners see a fully restored, movable player.
            reset();
        }
    }

    IEnumerator playerKill() {
        // A zero-second wait still defers the rest of this body to a later frame.
        yield return new WaitForSeconds(0f);

        rb.drag = drag;
        rb.gravityScale = 0f;
        // The trail is lengthened so the glide back leaves a visible streak; disableTrail shrinks
        // it again afterwards.
        trail.time = 1f;
        p.Play();
        dead = true;
        rb.velocity = Vector2.zero;
        render.enabled = false;
        rb.gravityScale = 0;
        pmovement.enabled = false;
        playerShadow.SetActive(false);
        emission.rateOverTime = 2000;
        particle.startSpeed = 2f;
        particle.gravityModifier = 0f;
        particle.startLifetime = 5f;
    }

    IEnumerator MovePlayerToStart() {
        // MoveTowards lands exactly on the target once within one step, so this exact comparison
        // ends. At 15 units/s and 60 fps, a 3-unit gap takes 12 steps.
        while((Vector2)transform.position != startPos) {
            transform.position = Vector2.MoveTowards(transform.position, startPos, 15f * Time.deltaTime); 
            yield return new WaitForSeconds(Time.deltaTime/1.5f);
        }
        
        // All three start together once the player sits on startPos; BuildPlayer's 1 s wait
        // decides when control returns.
        StartCoroutine(BuildPlayer());
        StartCoroutine(scalePlayer());
        StartCoroutine(disableTrail());
    }

    IEnumerator disableTrail() {
        // Each step removes 0.012, so a trail time of 1 reaches zero after 84 steps; the final
        // value may dip just below zero.
        while(trail.time>0) {
            trail.time -=0.012f;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    IEnumerator BuildPlayer() {
        buildParticleGo.SetActive(true);
        render.enabled = true;
        buildParticles.Play();
        yield return new WaitForSeconds(1f);
        buildParticleGo.SetActive(false);
        inSpawnMode(false);
    }

    /// <summary>
    /// Scale runs 0, 0.1, 0.2, … every 0.05 s and stops at the first size above 1, so it can
    /// overshoot by up to one step.
    /// </summary>
    IEnumerator scalePlayer() {
        gameObject.transform.localScale = Vector3.zero;

        float scale = 0;
        while(transform.localScale.x <= 1f) {
            yield return new WaitForSeconds(0.05f);
            transform.localScale = Vector3.one*scale;
            scale +=0.1f;
        }
    }

    IEnumerator resetPlayer() {
        // The short delay lets the death burst show before the player starts moving back.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(MovePlayerToStart());
    }

    /// <summary>
    /// Notifies every resetScene subscriber; does nothing when none are attached.
    /// </summary>
    public void reset() {
        if(resetScene != null)
            resetScene();

    }

}
