/*
 * Tints five particle systems to their owner's team colour once, at start. The team comes from the
 * UnitHandler on the root object. The colour is the emission colour of the matching neon material,
 * held by the object tagged MaterialHandler, cut to a quarter of its brightness.
 */
using UnityEngine;

public class GravityPackColorSwitcher : MonoBehaviour {

	public ParticleSystem pack1;
	public ParticleSystem pack2;
	public ParticleSystem pack3;
	public ParticleSystem pack4;
	public ParticleSystem pack5;

	// Use this for initialization
	void Start () {
		// The UnitHandler must sit on the hierarchy root itself, not on just any parent.
		var parentHandler = this.transform.root.GetComponent<UnitHandler>();

		SetTeam(parentHandler.team);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Team 1 takes the red neon material and team 2 the blue; any other team value leaves the
	/// particle colours unchanged.
	/// </summary>
	private void SetTeam( int team )
	{
		if ( team == 1 )
		{
			var neonColor = GameObject.FindGameObjectWithTag("MaterialHandler").GetComponent<MaterialHandler>().RedNeon.GetColor("_EmissionColor");
			// Only r, g and b are divided, so alpha is kept; an emission colour of (2, 0.4, 0.4,
			// 1) becomes (0.5, 0.1, 0.1, 1).
			neonColor.r /= 4;
			neonColor.g /= 4;
			neonColor.b /= 4;

			// The main module is a struct handle that writes through to its particle system, so
			// reusing one variable for each pack still sets all five.
			var main = pack1.main;
			main.startColor = neonColor;

			main = pack2.main;
			main.startColor = neonColor;

			main = pack3.main;
			main.startColor = neonColor;

			main = pack4.main;
			main.startColor = neonColor;

			main = pack5.main;
			main.startColor = neonColor;
		}
		else if ( team == 2 )
		{
			var neonColor = GameObject.FindGameObjectWithTag("MaterialHandler").GetComponent<MaterialHandler>().BlueNeon.GetColor("_EmissionColor");
			neonColor.r /= 4;
			neonColor.g /= 4;
			neonColor.b /= 4;

			var main = pack1.main;
			main.startColor = neonColor;

			main = pack2.main;
			main.startColor = neonColor;

			main = pack3.main;
			main.startColor = neonColor;

			main = pack4.main;
			main.startColor = neonColor;

			main = pack5.main;
			main.startColor = neonColor;
		}
	}
}
