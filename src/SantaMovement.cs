/*
 * Turns one player's stick or WASD input into a force on a 2D rigidbody, with a speed cap and a
 * one-shot boost. Update reads input for the player's input method, sets the facing, ramps thrust
 * while any direction is held and stores the force. FixedUpdate applies that force and clamps
 * speed while the cap is on. After a boost it adds one impulse and restores the cap 2 seconds
 * later.
 */
using System;
using UnityEngine;

public class SantaMovement : MonoBehaviour
{
    // Constants
    private const float _pitchWeight = 2f;
    private const float _pitchIncrement = 0.1f;
    
    private const float _speed = 100f;
    private const float _thrustIncrement = 0.01f;
    private const float _maxVelocity = 60f;
    /// <summary>
    /// Square of _maxVelocity (60²), compared with sqrMagnitude so no square root is needed.
    /// </summary>
    private const float _sqrMaxVelocity = 3600f;

    private const float _boostTimeout = 2f;

    // "Inputs"
    public Vector2 Thrust;

    // Rigidbody
    private Rigidbody2D _rigidBody;

    // Global settings
    private Player _player;
    private PresentDropper _presentDropper;

    // Flippping
    public bool FacingRight = true;
    
    // Controls
    private float _pitch;
    private float _pitchTorque;
    private float _thrust;
    private Vector2 _thrustForce;
    /// <summary>
    /// Set by Boost and cleared in the next FixedUpdate, so the impulse is applied only once.
    /// </summary>
    private bool _temporalBoost = false;

    // Speed limite
    private bool _isSpeedLimited = true;

    // Power up - Boost
    private float _boostAmount = 90f;

    /// <summary>
    /// True while the speed cap applies, which is also the only time a new boost can start.
    /// </summary>
    public bool boostEnabled{
        get{ 
            return _isSpeedLimited;
        }
    }

    void Awake()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
        _player = GetComponent<Player>();
        _presentDropper = GetComponentInChildren<PresentDropper>();
        
    }

    // Use this for initialization
    void Start()
    {
        _thrust = 0;
    }
    
    void Update()
    {
        float vertAxis = 0, horzAxis = 0;
        // Controller
        if(_player.InputMethod == InputType.XboxController){

            // Axis names carry the player ID as a suffix, so each controller reads its own input
            // axes.
            vertAxis = Input.GetAxis("L_YAxis_" + _player.GetPlayerID());
            horzAxis = Input.GetAxis("L_XAxis_" + _player.GetPlayerID());
            if(Input.GetButtonDown("A_" + _player.GetPlayerID()))
            {
                _presentDropper.DropPresents();
            }
            if(Input.GetButtonDown("B_" + _player.GetPlayerID()) && _isSpeedLimited)
            {
                Boost();
            }
            

        }else{
            // Later checks override earlier ones: with A and D both held, horzAxis ends as 1.
            if(Input.GetKey(KeyCode.A))
            {
                horzAxis = -1;
            }
            if(Input.GetKey(KeyCode.D))
            {
                horzAxis = 1;
            }
            if(Input.GetKey(KeyCode.W))
            {
                // W gives -1 because unitPitch negates the vertical axis, so W pushes toward +y.
                vertAxis = -1;
            }
            if(Input.GetKey(KeyCode.S))
            {
                vertAxis = 1;
            }
            if(Input.GetKeyDown(KeyCode.E))
            {
                _presentDropper.DropPresents();
            }
            if(Input.GetKeyDown(KeyCode.Q) && _isSpeedLimited)
            {
                Boost();
            }
        }
  
        // Horizontal flip
        var unitPitch = new Vector2(horzAxis, -vertAxis);

        if (horzAxis > 0)
        {
            FacingRight = true;
        }
        else if (horzAxis < 0)
        {
            FacingRight = false;
        }

        // Thrust
        if(Math.Abs(unitPitch.magnitude) > 0)
        {
            // Thrust rises 0.01 per frame and reaches full after 100 frames of held input;
            // releasing all input resets it to 0 at once.
            _thrust += _thrustIncrement;

            if(_thrust > 1) 
            {
                _thrust = 1;
            }
        }
        else
        {
            _thrust = 0;
        }

        // Input is not normalized, so the diagonal (1,1) at full thrust gives about 141 force
        // units against 100 for a straight direction.
        _thrustForce = unitPitch * _thrust * _speed;

        Thrust = _thrustForce;
    }

    // Boost power up
    void Boost()
    {
            _temporalBoost=true;
            _isSpeedLimited=false;
    }
    void LimitSpeed()
    {
        _isSpeedLimited = true;
    }

    void FixedUpdate()
    {
        // The force is applied in local space, so it turns with the body.
        _rigidBody.AddRelativeForce(_thrustForce);

        // Limit speed
        if(_isSpeedLimited)
        {
            var actualVelocity = _rigidBody.velocity;

            if(actualVelocity.sqrMagnitude > _sqrMaxVelocity)
            {
                _rigidBody.velocity = actualVelocity.normalized * _maxVelocity;
            }
        }

        // Power up speed boost 
        if(_temporalBoost)
        {
            // With no input held the thrust force is zero and normalized returns zero, so the
            // boost adds no impulse.
            var unitThrust = _thrustForce.normalized;
            Vector2 boostForce = unitThrust * _boostAmount;
            _rigidBody.AddRelativeForce(boostForce, ForceMode2D.Impulse);
            
            _temporalBoost = false;

            // The cap stays off for 2 s, and boostEnabled is false during that time, so no second
            // boost can start.
            Invoke("LimitSpeed", _boostTimeout);
        }
    }
}
