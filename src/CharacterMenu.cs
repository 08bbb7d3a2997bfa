/*
 * Builds three hidden holder objects at startup, fills each with a randomized Entity, and shows
 * only the first. Every button then acts on whichever holder is active. ButtonDirections cycles
 * the active holder and carries holder 0's clan onto holder 1 or 2 when it is shown. The New, Edit
 * and MainStats buttons give the active Entity to the panel they open. DataImport marks holders to
 * survive scene loads: all three if holder 0 has a clan, otherwise only holder 0.
 */
using UnityEngine;

public class CharacterMenu : MonoBehaviour
{
    private GameObject _char_menu, _new_menu, _mainStats_menu;
    private GameObject _arrows;
    private RandomCharacter _rand;
    /// <summary>
    /// Three holders, indexes 0 to 2. The active one is found by scanning for activeInHierarchy, so
    /// if none is active the per-holder buttons change nothing.
    /// </summary>
    private GameObject[] _datas;
    /// <summary>
    /// Clan of the holder whose Entity Id is 1, copied onto the other two in DatasPlayers.
    /// </summary>
    private string _tmpClan = string.Empty;

    #region MonoBehaviour
    // Use this for initialization
    private void Awake()
    {
        MenuManagement();
        DatasPlayers();
    }
    private void MenuManagement()
    {
        _char_menu = GameObject.Find("CharacterButtons");
        _arrows = GameObject.Find("CharacterButtons");
        _new_menu = GameObject.Find("NewCharacter");
        _mainStats_menu = GameObject.Find("Main Statistics");

        // Panels are hidden only after all the lookups, because GameObject.Find does not return
        // inactive objects.
        _new_menu.SetActive(false);
        _mainStats_menu.SetActive(false);
    }
    /// <summary>
    /// Methods about the handling of entities that we retrieve datas from the entity
    /// </summary>
    private void DatasPlayers()
    {
        _datas = new GameObject[3];
        // The names matter: Entity.Awake reads the digits from a name containing "Datas", so these
        // holders get Ids 1, 2 and 3.
        _datas[0] = new GameObject("Datas(1)");
        _datas[1] = new GameObject("Datas(2)");
        _datas[2] = new GameObject("Datas(3)");
        _rand = GetComponent<RandomCharacter>();
        foreach (GameObject data in _datas)
        {
            data.tag = "Data";
            Entity entity = data.AddComponent<Entity>();
            data.AddComponent<Sheet>();
            // Holder Id 1 comes first in the array, so its randomized clan is recorded before the
            // other two copy it and are forced to Haveclan true.
            _rand.RandAll(entity);
            if (entity.Id == 1) { _tmpClan = entity.Clan; }
            else { entity.Haveclan = true; entity.Clan = _tmpClan; }
            data.SetActive(false);
        }
        // All holders were hidden in the loop, so after this only holder 0 is active.
        _datas[0].SetActive(true);
    }
    #endregion

    #region Calls_Functions

    /// <summary>
    /// Rerolls only the first active holder.
    /// </summary>
    public void ButtonRand()
    {
        foreach (GameObject data in _datas)
        {
            if (data.activeInHierarchy)
            {
                _rand.RandAll(data.GetComponent<Entity>());
                break;
            }
        }

    }
    /// <summary>
    /// Clears the active holder's stats and opens the NewCharacter panel. Setting restart makes
    /// that panel reload its fields from the entity on its next Update.
    /// </summary>
    public void ButtonNew()
    {
        foreach (GameObject data in _datas)
        {
            Debug.Log("~~~~ " + data.GetComponent<Entity>().Id);
            if (data.activeInHierarchy)
            {
                data.GetComponent<Entity>().ResetStats();
                break;
            }
        }
        _char_menu.SetActive(false);
        _arrows.SetActive(false);
        _new_menu.SetActive(true);
        _new_menu.GetComponent<NewCharacter>().restart = true;
        foreach (GameObject data in _datas)
        {
            if (data.activeInHierarchy)
            {
                _new_menu.GetComponent<NewCharacter>().entity = data.GetComponent<Entity>();
                break;
            }
        }
    }
    /// <summary>
    /// Same as ButtonNew but without ResetStats, so the panel opens on the current values.
    /// </summary>
    public void ButtonEdit()
    {
        _char_menu.SetActive(false);
        _arrows.SetActive(false);
        _new_menu.SetActive(true);
        NewCharacter _new_char = _new_menu.GetComponent<NewCharacter>();
        _new_char.restart = true;
        foreach (GameObject data in _datas)
        {
            if (data.activeInHierarchy)
            {
                _new_char.entity = data.GetComponent<Entity>();
                break;
            }
        }
    }
    public void ButtonMainStats()
    {
        _new_menu.SetActive(false);
        _mainStats_menu.SetActive(true);
        foreach (GameObject data in _datas)
        {
            if (data.activeInHierarchy)
            {
                _mainStats_menu.GetComponent<MainStatsMenu>().entity = data.GetComponent<Entity>();
                break;
            }
        }
    }
    /// <summary>
    /// The sign of index picks the direction. Positive moves 0→1→2→0 and negative moves 0→2→1→0;
    /// zero matches no branch. Example: holder 1 active with index -1 hits the third branch and
    /// shows holder 0.
    /// </summary>
    public void ButtonDirections(int index)
    {
        string tmpClan;
        for (int i = 0; i < _datas.Length; i++)
        {
            if (_datas[i].activeInHierarchy)
            {
                // The clan is always read from holder 0. Moving to holder 1 or 2 overwrites that
                // holder's clan, and returning to holder 0 copies nothing.
                tmpClan = _datas[0].GetComponent<Entity>().Clan;
                if ((i == 0 && index > 0) || (i == 2 && index < 0))
                {
                    _datas[0].SetActive(false);
                    _datas[1].SetActive(true);
                    _datas[2].SetActive(false);
                    _datas[1].GetComponent<Entity>().Clan = tmpClan;
                    // Without break, the scan would reach the holder it just activated and move
                    // again within the same call.
                    break;
                }
                else if ((i == 0 && index < 0) || (i == 1 && index > 0))
                {
                    _datas[0].SetActive(false);
                    _datas[1].SetActive(false);
                    _datas[2].SetActive(true);
                    _datas[2].GetComponent<Entity>().Clan = tmpClan;
                    break;
                }
                else if ((i == 1 && index < 0) || (i == 2 && index > 0))
                {
                    _datas[0].SetActive(true);
                    _datas[1].SetActive(false);
                    _datas[2].SetActive(false);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Import personnage datas, and Hide the game menu's sheet
    /// </summary>
    public void DataImport()
    {
        if (_datas[0].GetComponent<Entity>().Haveclan)//If the player is belonging to a clan, create the others entities (member of this clan)
        {
            foreach (GameObject data in _datas)
            {
                // The holders persist across the scene load with Sheet disabled. Their Entity data
                // stays, and the spawner later finds the holders by their "Data" tag.
                DontDestroyOnLoad(data);
                data.SetActive(true);
                data.GetComponent<Sheet>().enabled = false;
            }
        }
        else
        {
            // Without a clan, holders 1 and 2 are not marked to persist.
            DontDestroyOnLoad(_datas[0]);
            _datas[0].SetActive(true);
            _datas[0].GetComponent<Sheet>().enabled = false;
        }
    }

    #endregion
    // Update is called once per frame
    void Update() { }
}
