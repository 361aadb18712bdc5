/*
 * Moves a first-person character through a CharacterController using input, gravity, slopes and
 * ladders, and drives its camera look, footstep sounds and head bob. Update runs the mouse look,
 * latches a jump press and detects landing. FixedUpdate reads movement axes, projects the move
 * onto the ground, applies the jump or gravity, then either slides down a steep slope or moves
 * normally. OnControllerColliderHit records the slope under the character in sliding, and the next
 * FixedUpdate uses it. Jump counts and distances are added to a GameStatistics object once one is
 * found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [RequireComponent(typeof (CharacterController))]
    [RequireComponent(typeof (AudioSource))]
    public class FirstPersonController : MonoBehaviour
    {
        /// <summary>
        /// Set on every GetInput call from mobileSprint. It picks walk or run speed and scales the
        /// step and head-bob rates.
        /// </summary>
        [SerializeField] private bool m_IsWalking;
		[SerializeField] public float m_WalkSpeed;
        [SerializeField] public float m_RunSpeed;
        /// <summary>
        /// While running, speed is multiplied by this value in the step cycle and head bob. While
        /// walking, the factor is 1.
        /// </summary>
        [SerializeField] [Range(0f, 1f)] private float m_RunstepLenghten;
        [SerializeField] private float m_JumpSpeed;
        /// <summary>
        /// Used as a downward y speed while grounded, so the controller keeps touching the ground
        /// on small slopes and steps.
        /// </summary>
        [SerializeField] private float m_StickToGroundForce;
        [SerializeField] private float m_GravityMultiplier;
        [SerializeField] public MouseLook m_MouseLook;
        [SerializeField] private bool m_UseFovKick;
        [SerializeField] private FOVKick m_FovKick = new FOVKick();
        [SerializeField] private bool m_UseHeadBob;
        [SerializeField] private CurveControlledBob m_HeadBob = new CurveControlledBob();
        [SerializeField] private LerpControlledBob m_JumpBob = new LerpControlledBob();
        [SerializeField] private float m_StepInterval;
        [SerializeField] private AudioClip[] m_FootstepSounds;    // an array of footstep sounds that will be randomly selected from.
        [SerializeField] private AudioClip m_JumpSound;           // the sound played when character leaves the ground.
        [SerializeField] private AudioClip m_LandSound;           // the sound played when character touches back on ground.

        private Camera m_Camera;
        /// <summary>
        /// Set in Update and cleared in FixedUpdate. Holding it across frames keeps a one-frame
        /// button press from being lost when no physics step runs that frame.
        /// </summary>
        private bool m_Jump;
        private float m_YRotation;
        private Vector2 m_Input;
        private Vector3 m_MoveDir = Vector3.zero;
        private CharacterController m_CharacterController;
        private CollisionFlags m_CollisionFlags;
        private bool m_PreviouslyGrounded;
        private Vector3 m_OriginalCameraPosition;
        private float m_StepCycle;
        private float m_NextStep;
        /// <summary>
        /// True from takeoff until landing. This tells a jump apart from walking off a ledge in
        /// Update.
        /// </summary>
        private bool m_Jumping;
        private AudioSource m_AudioSource;

		public bool isHanging;
		public bool isClimbing;
        public bool isLadderClimbing;
        /// <summary>
        /// Both angles are in degrees. A surface steeper than minSlideSlope but below 90 sets
        /// sliding in OnControllerColliderHit.
        /// </summary>
        public float minSlideSlope = 50;     // The minimum angle for sliding to occur
        public float maxWalkSlope = 45;     //The maximum slope that the player can walk on.
        /// <summary>
        /// Reset to 1 by any hit that is not steep, and increased on each physics step while
        /// sliding.
        /// </summary>
        public float slideSpeed = 6.0f;    // How fast the object will slide
        private GameStatistics gameStats;
        public bool inBuildingMode;
        public float climbSpeed;
        /// <summary>
        /// Set and cleared by ClickedDownSprint and ClickedUpSprint. It is the only thing that
        /// switches GetInput to running.
        /// </summary>
        private bool mobileSprint;




        // Use this for initialization
        private void Start()
        {
            m_CharacterController = GetComponent<CharacterController>();
            m_Camera = Camera.main;
            // The resting camera height that UpdateCameraPosition returns to when not bobbing.
            m_OriginalCameraPosition = m_Camera.transform.localPosition;
            m_FovKick.Setup(m_Camera);
            m_HeadBob.Setup(m_Camera, m_StepInterval);
            m_StepCycle = 0f;
            m_NextStep = m_StepCycle/2f;
            m_Jumping = false;
            m_AudioSource = GetComponent<AudioSource>();
			m_MouseLook.Init(transform , m_Camera.transform);
            // Invoke looks up the method by its name string, so renaming SensivityEvent silently
            // stops it from running. It runs 0.5 seconds after Start.
            Invoke("SensivityEvent", 0.5f);
        }

        void Awake()
        {
           
        }
        public void SensivityEvent()
        {
            // Maps setting levels 0 to 4 to sensitivities 4, 5, 6.5, 8 and 10.
            // PlayerPrefs.GetFloat returns 0 when the key is missing, so a fresh install gets 4.
            // Any other stored value leaves MouseLook's sensitivity unchanged.
            if (PlayerPrefs.GetFloat("sensitivity") == 4)
            {
                m_MouseLook.XSensitivity = 10;
                m_MouseLook.YSensitivity = 10;

            }
            else if (PlayerPrefs.GetFloat("sensitivity") == 3)
            {
                m_MouseLook.XSensitivity = 8;
                m_MouseLook.YSensitivity = 8;

            }
            else if (PlayerPrefs.GetFloat("sensitivity") == 2)
            {
                m_MouseLook.XSensitivity = 6.5f;
                m_MouseLook.YSensitivity = 6.5f;
            }
            else if (PlayerPrefs.GetFloat("sensitivity") == 1)
            {
                m_MouseLook.XSensitivity = 5;
                m_MouseLook.YSensitivity = 5;
            }
            else if (PlayerPrefs.GetFloat("sensitivity") == 0)
            {
                m_MouseLook.XSensitivity = 4;
                m_MouseLook.YSensitivity = 4;

            }
        }
        public void pauzaa()
        {
                // Needs an object tagged "pauza" that has an InGameMenuHandler component.
                GameObject.FindGameObjectWithTag("pauza").GetComponent<InGameMenuHandler>().Clicked_Open_Close_InGameMenu_Button();
        }

        // Update is called once per frame
        private void Update()
        {
            // Looks for the statistics object each frame until it exists. Statistics updates are
            // skipped while it is null.
            if (gameStats == null)
            {
                gameStats = FindObjectOfType<GameStatistics>();
            }
            RotateView();

            
//Jump
            if (!m_Jump)
            {
                // Only sets the flag and never clears it here, so a press stays pending until
                // FixedUpdate uses it.
                m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");
            }

            // Just landed: this plays the landing bob and sound, drops leftover fall speed and
            // ends the jump state.
            if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
            {
                StartCoroutine(m_JumpBob.DoBobCycle());
                PlayLandingSound();
                m_MoveDir.y = 0f;
                m_Jumping = false;
            }
            // Walked off an edge without jumping: this clears the downward stick force so the fall
            // starts from zero vertical speed.
            if (!m_CharacterController.isGrounded && !m_Jumping && m_PreviouslyGrounded)
            {
                m_MoveDir.y = 0f;
            }

            // Saved for the next frame's landing and ledge checks.
            m_PreviouslyGrounded = m_CharacterController.isGrounded;
        }


        private void PlayLandingSound()
        {
            m_AudioSource.clip = m_LandSound;
            m_AudioSource.Play();
            // Pushes the next footstep half a cycle further out, so a step sound does not follow
            // the landing sound straight away.
            m_NextStep = m_StepCycle + .5f;
        }


        private void FixedUpdate()
        {
            // While rotating a buildable in building mode, input is not read and speed stays 0.
            // Horizontal motion is therefore zero, and the previous m_Input value stays in place.
            float speed = 0;
            if (Input.GetButton("EditBuildableRotation") && inBuildingMode)
            {
                
            }
            else
            {
                GetInput(out speed);
            }

            // On a ladder, forward and back input is cleared so the Vertical axis drives climbing
            // further down instead of walking.
            if (isLadderClimbing)
            {
                
                if (m_Input.y < 0)
                {
                    m_Input.y = 0;
                }
                else
                    m_Input.y = 0;
            }
            // always move along the camera forward as it is the direction that it being aimed at
            Vector3 desiredMove = transform.forward*m_Input.y + transform.right*m_Input.x;

            // get a normal for the surface that is being touched to move along it
            RaycastHit hitInfo;
            // Casts a sphere of the controller's radius down over half its height to find the
            // ground normal that the move is projected onto.
            Physics.SphereCast(transform.position, m_CharacterController.radius, Vector3.down, out hitInfo,
                               m_CharacterController.height/2f);
            // After normalizing, the move has length 1 (or 0). The x and z speeds are therefore
            // speed times the horizontal part of the move along the ground.
            desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;




            m_MoveDir.x = desiredMove.x*speed;
            m_MoveDir.z = desiredMove.z*speed;


            if (m_CharacterController.isGrounded)
            {
				// While grounded, vertical speed is reset every step to the stick force. A pending
				// jump then replaces it with m_JumpSpeed.
				m_MoveDir.y = -m_StickToGroundForce;


                if (m_Jump)
                {
                    m_MoveDir.y = m_JumpSpeed;
                    PlayJumpSound();
                    m_Jump = false;
                    m_Jumping = true;
                    if (gameStats != null)
                    {
                        gameStats.timesJumped += 1;
                    }
                }
            }
			else if(!isHanging && !isClimbing)
			{
				// Gravity builds up only while airborne and not hanging or climbing. For example,
				// with gravity -9.81, a multiplier of 2 and a 0.02 step, y drops by about 0.39
				// each step.
				m_MoveDir += Physics.gravity*m_GravityMultiplier*Time.fixedDeltaTime;
			}

            

            // A steep slope replaces the normal move for this step, so m_MoveDir is not applied
            // while sliding.
            if (m_CharacterController.isGrounded && sliding != Vector3.zero)
            {
                // Flipping y and orthonormalizing gives the downhill direction along the surface.
                // For example, a normal of (0.766, 0.643, 0) gives (0.643, -0.766, 0).
                Vector3 newSliding = new Vector3(sliding.x, -sliding.y, sliding.z);


                Vector3.OrthoNormalize(ref sliding, ref newSliding);
                if (isLadderClimbing)
                {
                    newSliding.y = 0;
                }


                // Moves along the slope at slideSpeed, plus a constant 8 units per second downward
                // to keep contact with the surface.
                m_CollisionFlags = m_CharacterController.Move((newSliding * slideSpeed - Vector3.up * 8) * Time.fixedDeltaTime);

                // Inside FixedUpdate, Time.deltaTime equals the fixed step, so with the example
                // above slideSpeed grows by about 0.766 × 0.02 × 9.81 ≈ 0.15 each step.
                slideSpeed += (-newSliding.y) * Time.deltaTime * 9.81f;
            }
            else
            {
                
                if (isLadderClimbing)
                {
                    m_MoveDir.y = 0;
                }
                    
                if (gameStats != null)
                {
                    if (m_IsWalking)
                    {
                        // Adds the horizontal distance covered in this step. It counts as walked
                        // or ran depending on m_IsWalking.
                        gameStats.distanceWalked += Mathf.Sqrt(m_MoveDir.x * m_MoveDir.x + m_MoveDir.z * m_MoveDir.z) * Time.fixedDeltaTime;
                    }
                    else
                    {
                        gameStats.distanceRan += Mathf.Sqrt(m_MoveDir.x * m_MoveDir.x + m_MoveDir.z * m_MoveDir.z) * Time.fixedDeltaTime;
                    }
                }
                    

                m_CollisionFlags = m_CharacterController.Move(m_MoveDir*Time.fixedDeltaTime);
                
            }
            
            




            // Climbing is a separate Move call that uses only the sign of the Vertical axis, at
            // climbSpeed units per second.
            if (isLadderClimbing)
            {
                if (CrossPlatformInputManager.GetAxis("Vertical") > 0)
                {
                    m_CharacterController.Move((Vector3.up * climbSpeed) * Time.fixedDeltaTime);
                }
                if (CrossPlatformInputManager.GetAxis("Vertical") < 0)
                {
                    m_CharacterController.Move(((-Vector3.up) * climbSpeed) * Time.fixedDeltaTime);
                }
            }

            ProgressStepCycle(speed);
            UpdateCameraPosition(speed);
        }


        private void PlayJumpSound()
        {
            m_AudioSource.clip = m_JumpSound;
            m_AudioSource.Play();
        }


        private void ProgressStepCycle(float speed)
        {
            // The cycle only advances while the character is moving and input is held. For
            // example, velocity 5 plus walk speed 5 at a 0.02 step adds 0.2.
            if (m_CharacterController.velocity.sqrMagnitude > 0 && (m_Input.x != 0 || m_Input.y != 0))
            {
                m_StepCycle += (m_CharacterController.velocity.magnitude + (speed*(m_IsWalking ? 1f : m_RunstepLenghten)))*
                             Time.fixedDeltaTime;
            }

            if (!(m_StepCycle > m_NextStep))
            {
                return;
            }

            // The next footstep is one m_StepInterval further along the cycle.
            m_NextStep = m_StepCycle + m_StepInterval;

            PlayFootStepAudio();
        }


        private void PlayFootStepAudio()
        {
            if (!m_CharacterController.isGrounded)
            {
                return;
            }
            // pick & play a random footstep sound from the array,
            // excluding sound at index 0
            int n = Random.Range(1, m_FootstepSounds.Length);
            m_AudioSource.clip = m_FootstepSounds[n];
            m_AudioSource.PlayOneShot(m_AudioSource.clip);
            // move picked sound to index 0 so it's not picked next time
            m_FootstepSounds[n] = m_FootstepSounds[0];
            m_FootstepSounds[0] = m_AudioSource.clip;
        }


        private void UpdateCameraPosition(float speed)
        {
            if (!m_UseHeadBob)
            {
                return;
            }
            Vector3 newCameraPosition;
            // While moving on the ground, the head bob sets the camera position, and the jump bob
            // offset then lowers y. Otherwise, x and z are kept and y goes back to the resting
            // height minus the jump bob offset.
            if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
            {
                m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude +
                                      (speed*(m_IsWalking ? 1f : m_RunstepLenghten)));
                newCameraPosition = m_Camera.transform.localPosition;
                newCameraPosition.y = m_Camera.transform.localPosition.y - m_JumpBob.Offset();
            }
            else
            {
                newCameraPosition = m_Camera.transform.localPosition;
                newCameraPosition.y = m_OriginalCameraPosition.y - m_JumpBob.Offset();
            }
            m_Camera.transform.localPosition = newCameraPosition;
        }

        public void ClickedDownSprint()
        {
            mobileSprint = true;
        }
        public void ClickedUpSprint()
        {
            mobileSprint = false;
        }
        private void GetInput(out float speed)
        {
            

            float horizontal = 0;
            float vertical = 0;
            // While climbing, the axes are not read, so input stays at zero.
            if (!isClimbing)
            {
                // Read input
                horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
                vertical = CrossPlatformInputManager.GetAxis("Vertical");
            }
            


            bool waswalking = m_IsWalking;
            if (mobileSprint)
            {
                m_IsWalking = false;
            }
            else
            {
                m_IsWalking = true;
            }



            // set the desired speed to be walking or running
            speed = m_IsWalking ? m_WalkSpeed : m_RunSpeed;
            m_Input = new Vector2(horizontal, vertical);

            // normalize input if it exceeds 1 in combined length:
            if (m_Input.sqrMagnitude > 1)
            {
                // Keeps diagonal input from being faster. For example, (1, 1) becomes about
                // (0.707, 0.707).
                m_Input.Normalize();
            }

            // handle speed change to give an fov kick
            // only if the player is going to a run, is running and the fovkick is to be used
            if (m_IsWalking != waswalking && m_UseFovKick && m_CharacterController.velocity.sqrMagnitude > 0)
            {
                // This stops every coroutine on this component, including a landing bob that may
                // be running, before the FOV change starts.
                StopAllCoroutines();


                StartCoroutine(m_IsWalking ? m_FovKick.FOVKickDown() : m_FovKick.FOVKickUp());
            }
        }


        private void RotateView()
        {
            m_MouseLook.LookRotation (transform, m_Camera.transform);
        }

        /// <summary>
        /// Written by OnControllerColliderHit and read by FixedUpdate. Vector3.zero means no slide.
        /// </summary>
        Vector3 sliding;
        RaycastHit _hit;
        Vector3 targetMovement;
        private float hinderMovement;

        void OnControllerColliderHit(ControllerColliderHit hit)
        {

            // The angle between the surface normal and up equals the slope's steepness. For
            // example, a 60° slope with minSlideSlope 50 starts sliding, while a 30° slope clears
            // sliding and resets slideSpeed to 1.
            float tempAngle = Vector3.Angle(hit.normal, Vector3.up);
            if (tempAngle >= minSlideSlope && tempAngle < 90)
            {               
                sliding = hit.normal;
                if (sliding.y == 0)
                {
                    sliding = Vector3.zero;

                }
            }
            else
            {
                sliding = Vector3.zero;
                slideSpeed = 1;
            }


            // Check if we're walking towards a slope, and if so restrict motion
            tempAngle = Vector3.Angle(hit.normal, targetMovement - Vector3.up * targetMovement.y);
            if (tempAngle > 90)
            {
                tempAngle  -= 90;

                // Lock slope significantly for comfort
                if (tempAngle > minSlideSlope)
                    tempAngle = minSlideSlope;
                // Lock slope to zero if we are close to a 2D wall
                if (tempAngle < maxWalkSlope)
                    tempAngle = 0;

                // Restrict the movement to match the desired angle
                hinderMovement = (minSlideSlope - tempAngle) / (minSlideSlope);

            }
            else
            {
                hinderMovement = 1;
            }


            Rigidbody body = hit.collider.attachedRigidbody;

            // No push when the only contact from the last Move was below, meaning the character is
            // standing on the object.
            if (m_CollisionFlags == CollisionFlags.Below)
            {
                return;
            }
            // no rigidbody
            if (body == null || body.isKinematic)
            {
                return;
            }
            // Pushes the body with an impulse of one tenth of the controller's velocity at the
            // contact point. For example, a velocity of (5, 0, 0) gives an impulse of (0.5, 0, 0).
            body.AddForceAtPosition(m_CharacterController.velocity * 0.1f, hit.point, ForceMode.Impulse);
        }
    }
}
