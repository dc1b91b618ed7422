/*
 * Plays a rescue sequence. Start strips movement, physics, marker and animator components from
 * every MobSaved in the scene, resets the cradle capacity and stores the directional light's
 * intensity. Each frame a countdown from timeSave runs while the light flickers and the beam
 * spins. The object slides toward x = 0 and, once within 0.25 of it, lifts the stripped bodies. At
 * zero it rises and hides the beam; past -5 it restores the light and destroys the bodies and
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class UFOSaver : MonoBehaviour {

    [SerializeField]
    float timeSave;
    float currentTimeSave;
    MobSaved[] mobs;
    List<GameObject> mobsBodye;
    CradleData cradleCapasity;
    [SerializeField]
    GameObject lightImg;
    Light light;
    float lightsValue;

	// Use this for initialization
	void Start () {
        cradleCapasity = FindObjectOfType<CradleData>();
        mobsBodye = new List<GameObject>();
        currentTimeSave = timeSave;
        mobs = FindObjectsOfType<MobSaved>();
        SaveMobs();
        cradleCapasity.ResetCardleCapacity();
        // Find needs the exact object name Directional Light; with no such object, GetComponent is
        // called on null and Start throws.
        light = GameObject.Find("Directional Light").GetComponent<Light>();
        lightsValue = light.intensity;
    }

    // Update is called once per frame
    void Update () {
        currentTimeSave -= Time.deltaTime;
        LightBlink();
        FlyAway();
        RotateLight();
        GoToMidle();
    }

    void FlyAway()
    {
        if(currentTimeSave <= 0f)
        {
            gameObject.transform.Translate(new Vector3(0f, 5f * Time.deltaTime, 0f));
            lightImg.SetActive(false);
        }
        // With timeSave 3, rising starts 3 s after Start and everything is destroyed just past 8
        // s.
        if(currentTimeSave < -5f)
        {
            light.intensity = lightsValue;
            foreach (GameObject s in mobsBodye)
            {
                Destroy(s.gameObject);
            }
            Destroy(gameObject);
        }
    }

    void SaveMobs()
    {
        if(mobs.Length > 0)
        {
            for (int i = 0; i < mobs.Length; i++)
            {
                mobsBodye.Add(mobs[i].GetComponent<MobSaved>().gameObject);
                Destroy(mobs[i].GetComponent<WalkController>());
                Destroy(mobs[i].GetComponent<Rigidbody>());
                Destroy(mobs[i].GetComponent<MobSaved>());
                Destroy(mobs[i].GetComponent<Animator>());
            }
        }
    }

    void MoveMobs()
    {
        if (mobs.Length > 0)
        {
            for (int i = 0; i < mobs.Length; i++)
            {
                // Index i matches because SaveMobs added one body per mob in the same order.
                mobsBodye[i].transform.Translate(new Vector3(0f, 2f * Time.deltaTime, 0f));
            }
        }
    }

    void RotateLight()
    {
        lightImg.transform.Rotate(new Vector3(0f, 20f * Time.deltaTime, 0f));
    }

    void LightBlink()
    {
        if(currentTimeSave > -4f)
        {
            // Stops at -4, so the light holds its last random value for about a second until
            // FlyAway restores it at -5.
            light.intensity = Random.Range(1f, lightsValue);
        }
    }


    void GoToMidle()
    {
        // Moves along local X toward the centre until within ±0.25 of it; only then are the
        // creatures lifted.
        if (gameObject.transform.position.x > 0.25f || gameObject.transform.position.x < -0.25f)
        {
            gameObject.transform.Translate(new Vector3(-Mathf.Sign(gameObject.transform.position.x) * 2f * Time.deltaTime, 0f, 0f));
        }
        else
        {
            MoveMobs();
        }
    }
}
