/*
 * Creates nbrSpawn spawn zones at random points and launches each one at once. Zone 0 spawns the
 * saved characters and each later zone spawns one test enemy.
 */
using UnityEngine;

public class SpawnZones : MonoBehaviour
{
    private int _coordX, _coordZ, _edge = 50;
    public int nbrSpawn = 5;
    public int mapSizeX = 500, mapSizeZ = 500;

    private void Start()
    {
        Init(mapSizeX, mapSizeZ);
    }
    /// <summary>
    /// Init ZoneSpawn and send for spawn Entities
    /// </summary>
    /// <param name="mapSizeX">Size of map on axis-x</param>
    /// <param name="mapSizeZ">Size of map on axis-z</param>
    public void Init(int mapSizeX, int mapSizeZ)
    {
        _coordX = mapSizeX - _edge;
        _coordZ = mapSizeZ - _edge;
        for (int i = 0; i < nbrSpawn; i++)
        {
            GameObject zoneSpawn = new GameObject("ZoneSpawn(" + i + ")");
            SpawnEntities spawnEntities = zoneSpawn.AddComponent<SpawnEntities>();
            zoneSpawn.tag = "Respawn";
            // With size 500, X is an int in [-450, 450) plus one in [-25, 25), spanning -475 to
            // 473.
            Vector3 origin = new Vector3(
                Random.Range(-_coordX, _coordX) + Random.Range(-_edge / 2, _edge / 2),
                0,
                Random.Range(-_coordZ, _coordZ) + Random.Range(-_edge / 2, _edge / 2));
            zoneSpawn.transform.SetPositionAndRotation(origin, Quaternion.identity);
            spawnEntities.Launch(i);
        }
    }
}
