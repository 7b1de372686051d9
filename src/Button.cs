/*
 * Spawns one of three plate prefabs at plateSpawn, with the burger half a unit left and the steak
 * half a unit right, so the dishes sit side by side.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public GameObject plateSpawn;
    public GameObject[] plates;
    public void SpawnBorgor()
    {
        GameObject plate = Instantiate(plates[0]);
        plate.transform.position = plateSpawn.transform.position;
        // The new Vector3 is given no z, so the plate's z becomes 0 rather than the spawn point's.
        plate.transform.position = new Vector3(plate.transform.position.x - .5f, plate.transform.position.y);
    }
    public void SpawnSpaghetti()
    {
        GameObject plate = Instantiate(plates[1]);
        plate.transform.position = plateSpawn.transform.position;
    }
    public void SpawnSteak()
    {
        GameObject plate = Instantiate(plates[2]);
        plate.transform.position = plateSpawn.transform.position;
        plate.transform.position = new Vector3(plate.transform.position.x + .5f, plate.transform.position.y);
    }
}
