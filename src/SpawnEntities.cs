using UnityEngine;

public class SpawnEntities : MonoBehaviour
{
    #region 'Private'
    /// <summary>
    /// Player prefab used for every spawned body, both player and enemies.
    /// </summary>
    private GameObject _model;
    private Vector3 _up;
    private RaycastHit _hit;
    /// <summary>
    /// Height above the zone that the spawn ray starts from, over any ground.
    /// </summary>
    private float _castHeight = 1000f;
    #endregion

    #region Timing_Private_Functions
    private void Awake()
    {
        _model = Resources.Load("Prefabs/Player") as GameObject;
        // World up relative to the zone. Zones are created without rotation, so this is plain +Y.
        _up = transform.TransformDirection(Vector3.up);
    }
    #endregion
    #region Private_Functions
    /// <summary>
    /// Spawn camera for player (TPS)
    /// </summary>
    private void SpawnCamPlayerTPS()
    {
        GameObject prefCam = Resources.Load("Prefabs/Cameras") as GameObject;
        GameObject[] list = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in list)
        {
            // Only id 1 gets the third-person camera. The companions spawn without one.
            if (player.GetComponent<Entity>().Id == 1)      //le joueur exploité via le menu
            {
                GameObject cams = Instantiate(prefCam, player.transform.position, player.transform.rotation);
                cams.GetComponentInChildren<TPSCamera>().InitCam(player.transform);// appel la fonction 'InitCam' dans le script 'TPSCamera'
            }
        }
    }
    /// <summary>
    /// Spawn players
    /// </summary>
    private void SpawnPlayers()
    {
        // Finds only active objects, so data holders must be activated before this scene runs.
        GameObject[] list = GameObject.FindGameObjectsWithTag("Data");
        foreach (GameObject datas in list)
        {
            GameObject player = Instantiate(_model, transform.position, Quaternion.identity);
            Entity playerEntity = player.GetComponent<Entity>();
            // Copies the stats and then destroys the data holder. Each data object is spawned
            // exactly once.
            playerEntity.InitDatas(datas);//Init the datas of the entity instance
            // Zones sit at height 0 and the ground is hit only from above, so the ray is cast down
            // from high over the zone. The body is then placed 1 unit above the hit point, or stays
            // at the zone if no ground is hit.
            if (Physics.Raycast(player.transform.position + _up * _castHeight, -_up, out _hit))//Raycast for spawn the entity at the grass
            { player.transform.SetPositionAndRotation(_hit.point + Vector3.up, Quaternion.identity); }
            // Must run after InitDatas, since OnControl decides by the copied Id.
            player.GetComponent<Player>().OnControl();
        }
    }
    /// <summary>
    /// Call functions spawning players
    /// </summary>
    private void CreatePlayers()
    {
        //Create the players (+actions)
        SpawnPlayers();
        //Create the camera of the player
        SpawnCamPlayerTPS();
    }
    #endregion
    #region Public_Functions
    /// <summary>
    /// Create empty enemies for test
    /// </summary>
    public void CreateEnemies()
    {
        GameObject enemy = Instantiate(_model, transform.position, Quaternion.identity);
        if (Physics.Raycast(enemy.transform.position + _up * _castHeight, -_up, out _hit))
        { enemy.transform.SetPositionAndRotation(_hit.point + Vector3.up, Quaternion.identity); }
        enemy.GetComponent<Player>().OnControl();
        enemy.name = "TEST_ENEMY";
    }
    /// <summary>
    /// Launch spawns by the id of the cahrcter (for optimization)
    /// </summary>
    /// <param name="id">id of the entity</param>
    public void Launch(int id)
    {
        // Zone 0 spawns the party, every other zone spawns a test enemy.
        if (id == 0) { CreatePlayers(); }//play(of course) the first turn, if the id is 0
        else { CreateEnemies(); }//For test, create empty enemies
        // The zone object is removed at the end of the frame once its spawns are done.
        Destroy(gameObject);
    }
    #endregion
}
