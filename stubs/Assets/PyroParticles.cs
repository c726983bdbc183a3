// Third-party asset stand-in: DigitalRuby PyroParticles' projectile and meteor swarm scripts. The
// delegates in src/DigitalRuby name these types; nothing in the game uses them, so they are empty.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public class FireProjectileScript : MonoBehaviour { }
    public class MeteorSwarmScript : MonoBehaviour { }
}
