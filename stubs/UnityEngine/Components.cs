// A plain stand-in for the Unity engine, not Unity: the components that the game's scripts use.
// It draws, sounds and collides nothing; Rigidbody2D moves its object.
using System;

namespace UnityEngine;

public class Sprite : Object
{
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
    public Color color = Color.white;
    public bool flipX;
}

public class TrailRenderer : Renderer
{
    public string sortingLayerName;
    public int sortingOrder;
    public float startWidth, endWidth;
}

public class Collider2D : Component
{
    public bool enabled = true;
}

public class CircleCollider2D : Collider2D
{
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;
    public void Stop() => isPlaying = false;
}

public class ParticleSystem : Component
{
    public float duration = 5;
    public bool isPlaying { get; private set; }
    float _rate = 10;

    public void Play() => isPlaying = true;

    public EmissionModule emission => new EmissionModule { system = this };

    /// <summary>Writes through to its particle system.</summary>
    public struct EmissionModule
    {
        internal ParticleSystem system;

        public MinMaxCurve rate
        {
            get => new MinMaxCurve(system._rate);
            set => system._rate = value.constant;
        }
    }

    public struct MinMaxCurve
    {
        public float constant;

        public MinMaxCurve(float constant)
        {
            this.constant = constant;
        }
    }
}

public enum ForceMode2D
{
    Force, Impulse
}

public class Rigidbody2D : Component
{
    public float mass = 1, gravityScale = 1;
    public Vector2 velocity;
    Vector2 _force;

    /// <summary>
    /// The force is turned by the object's z angle. A Force acts on the next physics step; an
    /// Impulse changes the velocity at once.
    /// </summary>
    public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
    {
        var angle = transform.localEulerAngles.z * MathF.PI / 180;
        var (sin, cos) = MathF.SinCos(angle);
        var force = new Vector2(relativeForce.x * cos - relativeForce.y * sin, relativeForce.x * sin + relativeForce.y * cos);
        if (mode == ForceMode2D.Impulse) velocity += force * (1 / mass);
        else _force += force;
    }

    internal void Step(float dt)
    {
        velocity += (_force * (1 / mass) + new Vector2(0, -9.81f * gravityScale)) * dt;
        _force = default;
        transform.position += new Vector3(velocity.x * dt, velocity.y * dt);
    }
}
