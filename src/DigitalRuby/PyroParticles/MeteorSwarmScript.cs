/*
 * Declares a meteor collision callback, an interface for handling a collision on a game object,
 * and serializable minimum and maximum pairs for integers and floats.
 */
using System;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);

    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision c);
    }

    [System.Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }

    [System.Serializable]
    public struct RangeOfFloats
    {
        public float Minimum;
        public float Maximum;
    }
}
