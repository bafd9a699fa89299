/*
 * When the player or a wheel collides with this object, spawns the named particle prefab here,
 * removes it after Lifetime seconds and destroys this object.
 */
using UnityEngine;

public class ParticleSpawn : MonoBehaviour
{

	public string ParticleName;

	GameObject SourceParticleObject;
	GameObject ParticleObject;
	public float Lifetime = 2;
	

	// Use this for initialization
	void Start ()
	{
		SourceParticleObject = Resources.Load ("Prefabs/ParticleSources/" + ParticleName) as GameObject;

	}

	/// <summary>
	/// Uses collision rather than trigger events, so this object needs a non-trigger collider.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col)
	{
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Wheel") {
			
			ParticleObject = Instantiate (SourceParticleObject, transform.position, Quaternion.identity) as GameObject;
			Destroy(ParticleObject, Lifetime);
			Destroy (gameObject);

		}
	}
}
