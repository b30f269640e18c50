/*
 * Moves a pooled 2D object through an ordered list of Movement entries. Each entry pairs a speed
 * curve with a direction curve, and each can loop. FixedUpdate advances time in music-scaled steps
 * and switches to the next entry once both curves' durations have passed; Drift then computes the
 * next position, adds any parent displacement or rotation, updates the heading and turns the
 * sprite or object. NextMovement counts loops and disposes the object once the list is exhausted.
 * Angles are kept in half-turns (units of pi) and multiplied by pi to get radians; Initialize runs
 * on enable and zeroes the parenting offsets that InitializeParentData later reads.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody2D))]
public class Drifter : MovementParent
{
    #region Enums
    /// <summary>
    /// START aims at the player once, in InitializeParentData; ALWAYS re-aims on every Drift; NONE
    /// uses only ParentingAngleOffset.
    /// </summary>
    public enum FOLLOW_MODE
    {
        NONE = 0,
        START = 1,
        ALWAYS = 2
    }

    /// <summary>
    /// Selects what the drifter inherits from its parents: POSITION adds the position parent's
    /// displacement, DIRECTION adds the direction parent's angle, and BOTH does both.
    /// </summary>
    public enum DEPENDANCE
    {
        NONE = 0,
        POSITION = 1,
        DIRECTION = 2,
        BOTH = 3
    }
    #endregion

    #region Inspector Attributes
    [ReflectionGUIField]
    public FOLLOW_MODE FollowPlayer;

    [ReflectionGUIField]
    public DEPENDANCE ParentDependance;
    /// <summary>
    /// When set, Drift samples the direction parent's angle once and then drops the parent, so that
    /// last sampled angle keeps being added to the heading.
    /// </summary>
    [ReflectionGUIField]
    public bool LeaveDirParent;

    [ReflectionGUIField]
    public bool SpriteLookAt;

    [ReflectionGUIField]
    public bool SpriteLookDirection;
    /// <summary>
    /// Extra facing angle in half-turns, used only with SpriteLookAt; for example 0.5 turns the
    /// facing by 90 degrees from the heading.
    /// </summary>
    [ReflectionGUIField]
    public float SpriteDirOffset;

    /// <summary>
    /// Spin rate in half-turns per second; it applies only when SpriteLookAt is off.
    /// </summary>
    [ReflectionGUIField]
    public float SpriteRotationPerSecond;

    [ReflectionGUIField]
    public bool ColliderFollowsRotation;
    [ReflectionGUIField]
    public bool DestroyUponOOB;

    /// <summary>
    /// Loops and MovementsCanFire are indexed in parallel with Movements; a Loops value of 0
    /// repeats that movement forever.
    /// </summary>
    public List<Movement> Movements;
    public List<int> Loops;
    public List<bool> MovementsCanFire;

    /// <summary>
    /// Set by NextMovement when the last loop of a movement begins and another movement follows;
    /// Drift reads it to blend the facing toward the next heading.
    /// </summary>
    [ReflectionGUIField]
    public bool pivotingSoon;
    [ReflectionGUIField]
    public bool lerpDirection;
    #endregion

    #region Private Attributes
    private Vector2 _direction;
    private Vector2 _target_position;

    /// <summary>
    /// ParentingAngleOffset plus, when following the player, the angle to the player divided by pi.
    /// </summary>
    private float _offset_angle_pi;
    private float _start_offset_angle_pi;
    private float _angle_rad;

    /// <summary>
    /// Reset only when the movement index changes, so the curves are sampled across all loops of
    /// one movement.
    /// </summary>
    private float _movement_time_evaluated;
    /// <summary>
    /// Reset on every loop and compared with the curve durations to decide when to advance.
    /// </summary>
    private float _movement_time_alive;
    /// <summary>
    /// A float so that it can hold positive infinity for endless loops.
    /// </summary>
    private float _loops_remaining;

    /// <summary>
    /// Set to -1 before the first NextMovement call, which advances it to 0.
    /// </summary>
    private int _current_movement;

    private Vector2 _previous_parent_position;
    private float _previous_parent_angle;
    private float _sprite_rotation_angle;

    private GameObject _renderer_gameobject;

    private HomingShot _homing_shot;

    private float pivotingLerp;
    private Vector2 pivotingDirection;
    private float pivotingAngle;
    #endregion

    #region Public Properties
    public MovementParent DirectionParent
    {
        get;
        set;
    }
    public MovementParent PositionParent
    {
        get;
        set;
    }
    public ChildSpawn LifelinkParent
    {
        get;
        set;
    }

    public Vector2? HomingDirection
    {
        get;
        set;
    }

    public float ParentingAngleOffset
    {
        get;
        set;
    }
    public float ParentingSpeedOffset
    {
        get;
        set;
    }
    public float ParentingSpeedCurveMultiplierOffset
    {
        get;
        set;
    }
    #endregion

    #region Accessors
    private Movement CurrentMovement
    {
        get
        {
            return Movements[_current_movement];
        }
    }
    #endregion
  
    #region LifecycleMethods
    protected override void Awake()
    {
        base.Awake();

        _homing_shot = GetComponent<HomingShot>();

        // The sprite is copied onto a child object so its rotation can differ from the
        // rigidbody's; the material comes from the MaterialColorCycle lookup and falls back to the
        // original.
        SpriteRenderer sprite_renderer = GetComponent<SpriteRenderer>();
        if (sprite_renderer != null)
        {
            _renderer_gameobject = new GameObject("Sprite");
            _renderer_gameobject.transform.position = transform.position;
            _renderer_gameobject.transform.parent = transform;
            _renderer_gameobject.transform.localScale = Vector3.one;

            SpriteRenderer new_renderer = _renderer_gameobject.AddComponent<SpriteRenderer>();
            new_renderer.sprite = sprite_renderer.sprite;
            new_renderer.material = MaterialColorCycle.Instance.GetMaterial(sprite_renderer.material) ?? sprite_renderer.material;
            new_renderer.color = sprite_renderer.color;
            new_renderer.sortingLayerName = sprite_renderer.sortingLayerName;
            new_renderer.sortingOrder = sprite_renderer.sortingOrder;

            _renderer_gameobject.tag = gameObject.tag;
            _renderer_gameobject.layer = gameObject.layer;
            
            GameObject.Destroy(sprite_renderer);
        }
    }
    IEnumerator destroyImmediate(SpriteRenderer sprite_renderer)
    {
        yield return new WaitForEndOfFrame();
        DestroyImmediate(sprite_renderer);
    }

    void FixedUpdate()
    {
        // While the game is frozen, neither time nor position advances.
        if (Director.Instance.gameFreezed)
            return;

        _movement_time_alive += TimeHelper.Instance.MusicFixedDeltaTime;
        _movement_time_evaluated += TimeHelper.Instance.MusicFixedDeltaTime;

        // Both durations must have elapsed; with a speed duration of 2 and a direction duration of
        // 3, the switch happens at 3.
        if (_movement_time_alive >= CurrentMovement.SpeedCurve.CurveDurationFactor
            && _movement_time_alive >= CurrentMovement.DirectionCurve.CurveDurationFactor)
            NextMovement();

        // NextMovement disposes the object and leaves the index equal to Count after the last
        // movement, so Drift is skipped.
        if (_current_movement < Movements.Count)
            Drift();

    }

    void OnEnable()
    {
        Initialize();
    }
    void OnDisable()
    {
        // Removes this object from its lifelink parent when it is deactivated or returned to the
        // pool.
        if (LifelinkParent != null)
            LifelinkParent.Dishinerit(this);
    }
    #endregion

    #region Public Methods
    public void Initialize()
    {
        _movement_time_evaluated = 0;
        _movement_time_alive = 0;
        _previous_parent_angle = 0;
        _angle_rad = 0;
        ParentingAngleOffset = 0;
        ParentingSpeedOffset = 0;
        ParentingSpeedCurveMultiplierOffset = 0;
        _sprite_rotation_angle = 0;
        _direction = Vector2.zero;
        _target_position = Vector2.zero;

        HomingDirection = null;
        _previous_parent_position = Vector2.zero;

        // The error is only logged; NextMovement then finds index 0 not below Count 0 and disposes
        // the object.
        if (Movements.Count == 0)
            Debug.LogError("Drifter " + gameObject.name + " has no movement set");

        // With loops at 0 and the index at -1, NextMovement decrements to -1, advances to movement
        // 0 and loads its loop count.
        _loops_remaining = 0;
        _current_movement = -1;
        NextMovement();
    }

    public void InitializeParentData()
    {
        // GetAngleToPlayer returns radians; dividing by pi converts them to half-turns.
        if (FollowPlayer == FOLLOW_MODE.ALWAYS || FollowPlayer == FOLLOW_MODE.START)
            _offset_angle_pi = ParentingAngleOffset + GetAngleToPlayer() / (float)Math.PI;
        else
            _offset_angle_pi = ParentingAngleOffset;

        if (PositionParent != null)
            _previous_parent_position = PositionParent.GetPosition();

        if (DirectionParent != null)
            _previous_parent_angle = DirectionParent.GetAngleRad();

        // The homing shot receives the base angle converted back to radians.
        if (_homing_shot != null)
            _homing_shot.Initialize(_offset_angle_pi * Mathf.PI);

        // One immediate step places and orients the object before the first FixedUpdate.
        Drift();
    }

    protected virtual void Drift()
    {
        // If parents has been deactivated, we change them or set it to null if necessary.
        if (IsDirectionParented() && DirectionParent != null && !DirectionParent.gameObject.activeSelf)
        {
            // If the lost parent has its own active direction parent, that grandparent is adopted
            // and its angle becomes the new baseline; otherwise the parent is cleared.
            if (DirectionParent.IsDirectionParented() && DirectionParent.GetDirectionParent() != null && DirectionParent.GetDirectionParent().gameObject.activeInHierarchy)
            {
                DirectionParent = DirectionParent.GetDirectionParent();
                _previous_parent_angle = DirectionParent.GetAngleRad();
            }
            else
            {
                DirectionParent = null;
            }
        }

        if (IsPositionParented() && PositionParent != null && !PositionParent.gameObject.activeSelf)
        {
            // Same fallback for the position parent; resampling the baseline avoids a jump equal
            // to the distance between the two parents.
            if (PositionParent.IsPositionParented() && PositionParent.GetPositionParent() != null && PositionParent.GetPositionParent().gameObject.activeInHierarchy)
            {
                PositionParent = PositionParent.GetPositionParent();
                _previous_parent_position = PositionParent.GetPosition();
            }
            else
            {
                PositionParent = null;
            }
        }

        if (FollowPlayer == FOLLOW_MODE.ALWAYS)
        {
            _offset_angle_pi = ParentingAngleOffset + GetAngleToPlayer() / (float)Math.PI;
        }

        // Converts the half-turn angle to radians.
        _angle_rad = GetCurrentAngle() * (float)Math.PI;

        // Objects tagged EnemyBullet are scaled by the game-wide enemy bullet speed; all others
        // use a factor of 1.
        float max_ship_speed =  base.CompareTag("EnemyBullet") ? GameManager.Instance.getEnemyBulletSpeed() : 1;

        // The step uses the direction computed on the previous Drift, because the direction is
        // updated only further down.
        _target_position = rigidbody2D.position + _direction * GetCurrentSpeed() * max_ship_speed;
        
        if (IsDirectionParented())
        {
            if (DirectionParent != null)
            {
                _previous_parent_angle = DirectionParent.GetAngleRad();
                if (LeaveDirParent)
                {
                    DirectionParent = null;
                }
            }
            // The stored parent angle is added even after the parent has been cleared, so the
            // heading keeps the parent's last rotation.
            _angle_rad += _previous_parent_angle;
        }


        if (PositionParent != null && IsPositionParented())
        {
            // If the parent moved by (1, 0) since the last step, the target is shifted by (1, 0)
            // as well.
            _target_position += PositionParent.GetPosition() - _previous_parent_position;
            _previous_parent_position = PositionParent.GetPosition();
        }

        // A set HomingDirection replaces the curve-derived direction completely.
        if (HomingDirection == null)
        {
            _direction.Set(Mathf.Cos(_angle_rad), Mathf.Sin(_angle_rad));
        }
        else
        {
            _direction = HomingDirection.Value;
        }

        GameObject target;
        // Rotation goes to the whole object, which turns the collider too, or only to the sprite
        // child.
        if (ColliderFollowsRotation || SpriteLookDirection)
            target = gameObject;
        else
            target = _renderer_gameobject;

        if (SpriteLookAt)
        {
            if (SpriteDirOffset != 0)
            {
                var new_angle = _angle_rad + SpriteDirOffset * Mathf.PI;
                target.transform.up = new Vector3(
                    Mathf.Cos(new_angle),
                    Mathf.Sin(new_angle),
                    0);
            }
            else
            {
                target.transform.up = new Vector3(_direction.x, _direction.y, 0);
            }

        }
        else if (SpriteRotationPerSecond != 0)
        {
            _sprite_rotation_angle += SpriteRotationPerSecond * TimeHelper.Instance.MusicFixedDeltaTime;
            target.transform.up = new Vector3(
                Mathf.Cos(_sprite_rotation_angle * Mathf.PI),
                Mathf.Sin(_sprite_rotation_angle * Mathf.PI),
                0);
        }
        else if (SpriteLookDirection)
        {
            if (lerpDirection)
            {
                if (!pivotingSoon)
                {
                    // The object's up vector is set opposite to the direction of travel.
                    target.transform.up = new Vector3(-_direction.x, -_direction.y, 0);
                }
                else
                {
                    // Each step adds 0.1, so after ten steps the facing reaches the next
                    // movement's starting heading; Vector2.Lerp clamps values above 1.
                    pivotingLerp += 0.1f;
                    pivotingDirection = Vector2.Lerp(_direction, new Vector2(Mathf.Cos(pivotingAngle), Mathf.Sin(pivotingAngle)), pivotingLerp);
                    target.transform.up = new Vector3(-pivotingDirection.x, -pivotingDirection.y, 0);
                }
            }
            else
            {
                target.transform.up = new Vector3(-_direction.x, -_direction.y, 0);
            }
        }

        rigidbody2D.MovePosition(_target_position);
    }

    public override bool IsDirectionParented()
    {
        return ParentDependance == DEPENDANCE.BOTH || ParentDependance == DEPENDANCE.DIRECTION;
    }
    public override bool IsPositionParented()
    {
        return ParentDependance == DEPENDANCE.BOTH || ParentDependance == DEPENDANCE.POSITION;
    }

    public override MovementParent GetPositionParent()
    {
        return PositionParent;
    }
    public override MovementParent GetDirectionParent()
    {
        return DirectionParent;
    }
    public override ChildSpawn GetLifelinkParent()
    {
        return LifelinkParent;
    }
    public override float GetAngleRad()
    {
        return _angle_rad;
    }
    public override bool CanFire()
    {
        // Whether firing is allowed depends on the flag paired with the current movement.
        return MovementsCanFire[_current_movement];
    }
    #endregion

    void OnTriggerEnter2D(Collider2D p_collider)
    {
        // Out-of-bounds triggers return the object to its pool only when DestroyUponOOB is set.
        if (DestroyUponOOB && p_collider.CompareTag("OOB"))
        {
            pooledgameobject.Dispose();
        }
    }

    private void NextMovement()
    {
        // With Loops at 3, the count goes 3, 2, 1 and then 0, so the movement plays three times;
        // infinity stays infinity after decrementing.
        --_loops_remaining;
        _movement_time_alive = 0;
        if (_loops_remaining <= 0)
        {
            ++_current_movement;
            if (_current_movement >= Movements.Count)
            {
                pooledgameobject.Dispose();
                return;
            }
            else
            {
                _loops_remaining = Loops[_current_movement] == 0 ? float.PositiveInfinity : Loops[_current_movement];
                _movement_time_evaluated = 0f;
                pivotingSoon = false;
            }
        }
        // This triggers when the final loop starts; with Loops at 1 it fires right after loading,
        // so the blend covers the whole movement.
        if (!pivotingSoon
          && _current_movement + 1 < Movements.Count
          && _loops_remaining == 1)
        {
            pivotingLerp = 0;
            pivotingSoon = true;
            pivotingAngle = GetNextAngle() * (float)Math.PI;
        }
    }

    #region Private Methods
    private float GetAngleToPlayer()
    {
        // Returns the angle from this object to the main ship in radians, using local positions.
        return Mathf.Atan2(Squadron.Instance.MainShip.transform.localPosition.y - transform.localPosition.y, Squadron.Instance.MainShip.transform.localPosition.x - transform.localPosition.x);
    }

    private float GetCurrentSpeed()
    {
        // Speed is (offset + base + curve(t / duration) * (factor + multiplier offset)) * delta *
        // 50, which gives 1 per unit when delta is 0.02; a zero duration skips the curve and so
        // avoids dividing by zero.
        return (ParentingSpeedOffset + CurrentMovement.SpeedCurve.BaseValue + (CurrentMovement.SpeedCurve.CurveDurationFactor == 0f ? 0f : CurrentMovement.SpeedCurve.Curve.Evaluate(_movement_time_evaluated / CurrentMovement.SpeedCurve.CurveDurationFactor) * (CurrentMovement.SpeedCurve.CurveValueFactor + ParentingSpeedCurveMultiplierOffset))) * TimeHelper.Instance.MusicFixedDeltaTime * 50f;
    }

    private float GetCurrentAngle()
    {
        // The result is in half-turns: the base offset plus the curve's base value plus the scaled
        // curve sample.
        return _offset_angle_pi + CurrentMovement.DirectionCurve.BaseValue + (CurrentMovement.DirectionCurve.CurveDurationFactor == 0f ? 0f : CurrentMovement.DirectionCurve.Curve.Evaluate(_movement_time_evaluated / CurrentMovement.DirectionCurve.CurveDurationFactor) * CurrentMovement.DirectionCurve.CurveValueFactor);
    }

    private float GetNextAngle()
    {
        var movement = Movements[_current_movement + 1];
        // Samples the next movement's direction curve at time zero, giving the heading it will
        // start with.
        return _offset_angle_pi + movement.DirectionCurve.BaseValue + (movement.DirectionCurve.CurveDurationFactor == 0f ? 0f : movement.DirectionCurve.Curve.Evaluate(0 / movement.DirectionCurve.CurveDurationFactor) * movement.DirectionCurve.CurveValueFactor);
    }
    #endregion

}
