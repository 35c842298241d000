/*
 * Drives one player's cat. Each frame it reads that player's Rewired axes and fire buttons, steers
 * an aim module and sends fire presses to the active weapon components in two lists, while
 * FixedUpdate pushes the rigidbody. A separate sprite object, uselessZagoObject, is detached at
 * Awake, then repositioned and animated every frame from velocity and aim. Weapons are switched by
 * toggling their GameObjects: a drop deactivates one and spawns a pickup trigger, and touching a
 * trigger reactivates a matching inactive one. Hits lower hp and drop a component, and hp at zero
 * loads the ending scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using UnityEngine.SceneManagement;

public class CatController : MonoBehaviour {
    /// <summary>
    /// Chooses which Rewired player this cat reads input from; it is resolved once in Awake.
    /// </summary>
    public int catPlayerId = 0;
    Player catPlayer;

    public Color catPlayerColor;

    public Rigidbody catRigidbody;

    public Vector3 moveCatVector;
    public Vector3 aimCatVector;
    /// <summary>
    /// Trails aimCatVector and drives the aim module, the recoil direction and the sprite's facing.
    /// </summary>
    public Vector3 lerpedAimVector;

    float catMoveSpeed = 16.66f;

    public GameObject catModule_Aim;
    public SpriteRenderer catModule_AimSprite;

    /// <summary>
    /// AddComponent searches the right list before the left; only active entries count as equipped.
    /// </summary>
    public List<CatComponent_Weapon> rightWeapons;
    public List<CatComponent_Weapon> leftWeapons;

    public GameObject uselessZagoObject;
    public Vector3 uselessZagoOffset;
    public Animator uselessZagoAnimator;

    public float hp = 10;

    public CatComponent_Trigger catComponent_Trigger;

    private void Awake() {
        catPlayer = ReInput.players.GetPlayer(catPlayerId);
        // GetComponentsInChildren without an argument skips inactive children, so only components
        // active at Awake are attached here.
        foreach(CatComponent c in GetComponentsInChildren<CatComponent>()) {
            c.Attach(this);
        }

        // Set in Awake so that CatStylist's Start, which tints its sprites with playerColor,
        // already sees it.
        uselessZagoObject.GetComponent<CatStylist>().playerColor = catPlayerColor;
        catModule_AimSprite.color = catPlayerColor;

        // Once unparented, the sprite no longer follows the body's transform, so ZagoCatUpdate
        // copies the position back each frame.
        uselessZagoObject.transform.parent = null;

        StartCoroutine(BeginMatch());
    }

    /// <summary>
    /// Sheds up to six equipped components as pickups, 0.2 s apart; the first drop runs inside
    /// Awake, and later passes do nothing once none are active.
    /// </summary>
    public IEnumerator BeginMatch() {
        for(int i = 0; i < 6; i++) {
            DropARandomComponent();
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void Update() {
        CatInputUpdate();

        ZagoCatUpdate();
    }

    void FixedUpdate() {
        // Input below 0.1 is a dead zone; above it the direction is normalized, so any tilt pushes
        // at the full 16.66 with ForceMode.Acceleration, regardless of mass.
        if(moveCatVector.magnitude > 0.1f) {
            catRigidbody.AddForce(moveCatVector.normalized * catMoveSpeed, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// Records the facing last applied by a flip; it starts false, so the first rightward aim flips
    /// the sprite once.
    /// </summary>
    bool lookRight;

    private void ZagoCatUpdate() {
        uselessZagoObject.transform.position = transform.position + uselessZagoOffset;

        // Facing follows the smoothed aim's x sign, not movement; each flip negates localScale.x,
        // and an x of exactly 0 leaves it unchanged.
        if(lookRight) {
            if(lerpedAimVector.x < 0) {
                uselessZagoObject.transform.localScale = new Vector3(-uselessZagoObject.transform.localScale.x, uselessZagoObject.transform.localScale.y, uselessZagoObject.transform.localScale.z);
                lookRight = !lookRight;
            }
        }
        if(!lookRight) {
            if(lerpedAimVector.x > 0) {
                uselessZagoObject.transform.localScale = new Vector3(-uselessZagoObject.transform.localScale.x, uselessZagoObject.transform.localScale.y, uselessZagoObject.transform.localScale.z);
                lookRight = !lookRight;
            }
        }

        // While a shot or hit clip plays, no locomotion clip is forced over it.
        if(uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("shot") || uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("hit")) {
            return;
        }

        // Idle needs both body and stick nearly still; if already idle, control falls through, and
        // the velocity test below also fails.
        if(catRigidbody.velocity.magnitude < 0.1f && moveCatVector.magnitude < 0.1f) {
            if(!uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                uselessZagoAnimator.Play("idle");
                uselessZagoAnimator.speed = 1;
                return;
            }
        }
        if(catRigidbody.velocity.magnitude >= 0.1f) {
            // Moving toward the aim plays walk_weapon and moving away plays walk_back_weapon;
            // Mathf.Sign returns 1 for zero, so a zero x counts as positive.
            if(Mathf.Sign(aimCatVector.x) == Mathf.Sign(catRigidbody.velocity.x)) {
                if(!uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("walk_weapon")) {
                    if(uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("walk_back_weapon")) {
                        // Switching between the two walk clips keeps normalizedTime, so the step
                        // cycle carries on without a jump.
                        uselessZagoAnimator.Play("walk_weapon", 0, uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
                    } else {
                        uselessZagoAnimator.Play("walk_weapon");
                    }
                }
                // Playback scales with speed: 10 units/s gives speed 1, and 5 gives 0.5.
                uselessZagoAnimator.speed = catRigidbody.velocity.magnitude * 0.1f;
            } else {
                if(!uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("walk_back_weapon")) {
                    if(uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("walk_weapon")) {
                        uselessZagoAnimator.Play("walk_back_weapon", 0, uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
                    } else {
                        uselessZagoAnimator.Play("walk_back_weapon");
                    }
                }
                uselessZagoAnimator.speed = catRigidbody.velocity.magnitude * 0.1f;
            }
        }
    }

    void CatInputUpdate() {
        // Stick Y maps to world z, so movement and aim lie in the horizontal plane and y stays 0.
        moveCatVector.x = catPlayer.GetAxis("MoveX");
        moveCatVector.z = catPlayer.GetAxis("MoveY");

        aimCatVector.x = catPlayer.GetAxis("AimX");
        aimCatVector.z = catPlayer.GetAxis("AimY");

        // Below 0.1 the aim keeps its last value; above it, each frame closes Time.deltaTime*6 of
        // the gap, about 10% at 60 fps.
        if(aimCatVector.magnitude > 0.10f) {
            lerpedAimVector = Vector3.Lerp(lerpedAimVector, aimCatVector, Time.deltaTime * 6);
            catModule_Aim.transform.LookAt(transform.position + lerpedAimVector);
        }

        // A press halves velocity and kicks the body against the aim, giving an impulse of 0.16666
        // for an aim of length 1; each active left weapon then gets the press, hold and release
        // callbacks below.
        if(catPlayer.GetButtonDown("LeftFire")) {
            uselessZagoAnimator.speed = 1;
            uselessZagoAnimator.Play("shot");
            
            catRigidbody.velocity *= 0.50f;
            catRigidbody.AddForce(-lerpedAimVector * 0.16666f, ForceMode.Impulse);
            foreach(CatComponent_Weapon c in leftWeapons) {
                if(c.isActiveAndEnabled) {
                    c.OnFireButtonDown();
                }
            }
        }
        if(catPlayer.GetButton("LeftFire")) {
            foreach(CatComponent_Weapon c in leftWeapons) {
                if(c.isActiveAndEnabled) {
                    c.OnFireButton();
                }
            }
        }
        if(catPlayer.GetButtonUp("LeftFire")) {
            foreach(CatComponent_Weapon c in leftWeapons) {
                if(c.isActiveAndEnabled) {
                    c.OnFireButtonUp();
                }
            }
        }

        // Mirrors the left-fire handling with rightWeapons.
        if(catPlayer.GetButtonDown("RightFire")) {
            uselessZagoAnimator.speed = 1;
            uselessZagoAnimator.Play("shot");

            catRigidbody.velocity *= 0.50f;
            catRigidbody.AddForce(-lerpedAimVector * 0.16666f, ForceMode.Impulse);
            foreach(CatComponent_Weapon c in rightWeapons) {
                if(c.isActiveAndEnabled) {
                    c.OnFireButtonDown();
                }
            }
        }
        if(catPlayer.GetButton("RightFire")) {
            foreach(CatComponent_Weapon c in rightWeapons) {
                if(c.isActiveAndEnabled) {
                    c.OnFireButton();
                }
            }
        }
        if(catPlayer.GetButtonUp("RightFire")) {
            foreach(CatComponent_Weapon c in rightWeapons) {
                if(c.isActiveAndEnabled) {
                    c.OnFireButtonUp();
                }
            }
        }
    }

    /// <summary>
    /// The matching weapon is re-enabled before the trigger is handed to this cat through Attach.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        CatComponent_Trigger catComponent_Trigger = other.GetComponent<CatComponent_Trigger>();
        if(catComponent_Trigger) {
            AddComponent(catComponent_Trigger.catComponentType);
            catComponent_Trigger.Attach(this);
        }
    }

    /// <summary>
    /// Reactivates the first inactive component of the given type, right list first; if none is
    /// found, nothing happens.
    /// </summary>
    public void AddComponent(CatComponentType cType) {
        foreach(CatComponent c in rightWeapons) {
            if(c.catComponentType == cType && !c.isActiveAndEnabled) {
                c.gameObject.SetActive(true);
                return;
            }
        }

        foreach(CatComponent c in leftWeapons) {
            if(c.catComponentType == cType && !c.isActiveAndEnabled) {
                c.gameObject.SetActive(true);
                return;
            }
        }
    }

    /// <summary>
    /// Picks uniformly among active components from both lists; the integer Random.Range excludes
    /// its maximum, so the index stays in range.
    /// </summary>
    public void DropARandomComponent() {
        List<CatComponent> candidateComponents = new List<CatComponent>();

        foreach(CatComponent c in rightWeapons) {
            if(c.isActiveAndEnabled) {
                candidateComponents.Add(c);
            }
        }
        foreach(CatComponent c in leftWeapons) {
            if(c.isActiveAndEnabled) {
                candidateComponents.Add(c);
            }
        }
        if(candidateComponents.Count > 0) {
            DropComponent(candidateComponents[Random.Range(0, candidateComponents.Count)]);
        }
    }

    public void DropComponent(CatComponent component) {
        component.gameObject.SetActive(false);
        // Spawns a copy of the trigger prefab 3 units above the cat, carrying the component type
        // so that OnTriggerEnter can restore it later.
        var t = Instantiate(catComponent_Trigger, transform.position + Vector3.up * 3f, Quaternion.identity);
        t.Drop(transform.position + Vector3.up * 3f, component.catComponentType);
    }

    public void OnHitSuffered(float damage) {
        // Hits are ignored while the hit animation is current, which gives a short grace window.
        if(uselessZagoAnimator.GetCurrentAnimatorStateInfo(0).IsName("hit")) {
            return;
        }

        hp = hp - damage;
        DropARandomComponent();
        uselessZagoAnimator.Play("hit");
        PlaySound(gruntSfxs[Random.Range(0,gruntSfxs.Length)]);
        // With the defaults, hp 10 and explosion damage 1, the tenth accepted hit reaches 0.
        if(hp <= 0) {
            MOSTRO();
        }
    }

    public void MOSTRO() {
        Debug.Log("MIAOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
        // Loads the scene in single mode, which replaces the match scene.
        SceneManager.LoadScene("SlideShow_Ending");
    }

    public AudioSource audioSource;
    public AudioClip[] gruntSfxs;

    /// <summary>
    /// Does nothing without an AudioSource; reassigning the clip and calling Play cuts off any
    /// grunt still playing.
    /// </summary>
    public void PlaySound(AudioClip clip) {
        if(audioSource) {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
