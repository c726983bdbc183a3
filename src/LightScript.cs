/*
 * Dims a light and toggles particle emission by the isDay flag of the SunScript on the object
 * tagged "Sun": while it is day the light fades to zero and is disabled and emission stops,
 * otherwise the light fades back up to its starting intensity and emission resumes. Start caches
 * the component and emission modules that Update reads every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightScript : MonoBehaviour {

	public Light l;

	public ParticleSystem ps;
	public ParticleSystem psA;
	public ParticleSystem psB;
	public ParticleSystem psC;

	public bool withParticle;

	SunScript sunScript;

	ParticleSystem.EmissionModule em;
	ParticleSystem.EmissionModule emA;
	ParticleSystem.EmissionModule emB;
	ParticleSystem.EmissionModule emC;

	/// <summary>
	/// Fade-in target, captured from the light in Start.
	/// </summary>
	private float intensity;


	void Start () {
		sunScript = GameObject.FindGameObjectWithTag("Sun").transform.GetComponent<SunScript>();

		if(l){
			intensity = l.intensity;
		}

		if(ps){
			em = ps.emission;
		}

		if(psA){
			emA = psA.emission;
		}

		if(psB){
			emB = psB.emission;
		}

		if(psC){
			emC = psC.emission;
		}



	}

	void Update () {

		if(sunScript.isDay){
			if(l){
				if(l.intensity > 0){
					// At 2.5 per second a light at 1 reaches zero in 0.4 s.
					l.intensity -= 2.5F * Time.deltaTime;
				}else{
					l.intensity = 0;
				}



				// Switched off once the fade reaches zero.
				if(l.enabled == true && l.intensity <= 0){
					l.enabled = false;
				}
			}


			// Gated on ps's emission, so psA to psC follow its state; without ps they are left alone.
			if(ps && em.enabled == true){
				if(ps){
					em.enabled = false;
				}

				if(psA){
					emA.enabled = false;
				}

				if(psB){
					emB.enabled = false;
				}

				if(psC){
					emC.enabled = false;
				}

			}

		}else{
			if(l){
				if(l.intensity < intensity){
					// Any overshoot is clamped to the target next frame.
					l.intensity += 2.0F * Time.deltaTime;
				}else{
					l.intensity = intensity;
				}

				if(l.enabled == false){
					l.enabled = true;
				}
			}

			if(ps && em.enabled == false){
				if(ps){
					em.enabled = true;
				}

				if(psA){
					emA.enabled = true;
				}

				if(psB){
					emB.enabled = true;
				}

				if(psC){
					emC.enabled = true;
				}

			}


		}
	}

}
