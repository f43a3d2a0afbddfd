/*
 * Tints a beam effect's particle systems with the emission colour of the MaterialHandler's neon
 * material. Team 1 uses RedNeon, team 2 uses BlueNeon, and any other value changes nothing.
 */
using UnityEngine;

public class BeamerColorSwitcher : MonoBehaviour {
    public ParticleSystem muzzle;
    public ParticleSystem ring;
    public ParticleSystem laser;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetTeam(int team)
    {
        if (team == 1)
        {
            Color col = GameObject.FindGameObjectWithTag("MaterialHandler").GetComponent<MaterialHandler>().RedNeon.GetColor("_EmissionColor");
            
            // The laser gets a quarter of the emission colour, and muzzle and ring are halved
            // twice more, a sixteenth in total. A channel of 1.0 becomes 0.25 on the laser and
            // 0.0625 on the muzzle and ring, and alpha is left unchanged.
            col.r /= 4;
            col.g /= 4;
            col.b /= 4;
            var main = laser.main;
            main.startColor = col;
            col.r /= 2;
            col.g /= 2;
            col.b /= 2;
            col.r /= 2;
            col.g /= 2;
            col.b /= 2;
            main = muzzle.main;
            main.startColor = col;
            main = ring.main;
            main.startColor = col;
        }
        else if (team == 2)
        {
            Color col = GameObject.FindGameObjectWithTag("MaterialHandler").GetComponent<MaterialHandler>().BlueNeon.GetColor("_EmissionColor");
            col.r /= 4;
            col.g /= 4;
            col.b /= 4;
            var main = laser.main;
            main.startColor = col;
            col.r /= 2;
            col.g /= 2;
            col.b /= 2;
            col.r /= 2;
            col.g /= 2;
            col.b /= 2;
            main = muzzle.main;
            main.startColor = col;
            main = ring.main;
            main.startColor = col;
        }
    }
}
