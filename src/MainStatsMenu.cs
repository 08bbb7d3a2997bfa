/*
 * Lets the player spend a pool of points on the five main attributes of the Entity that
 * CharacterMenu assigns, and redraws the panel every frame. Buttons are addressed by child order.
 * Even indexes raise an attribute and are enabled only while points remain; odd indexes lower one
 * and are enabled only while it is above 1. Up takes a point and Down returns one, so points left
 * plus the attribute total stays constant.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainStatsMenu : MonoBehaviour
{
    private Button[] _buttons;
    public Entity entity;

    // Use this for initialization
    void Start()
    {
        // Update expects at least ten buttons in hierarchy order, as an up/down pair for each of
        // strength, endurance, vigilance, influence and agility.
        _buttons = GetComponentsInChildren<Button>();
    }

    // Update is called once per frame
    void Update()
    {
        if (entity.mainStats.PtsLeft == 0)
        {
            _buttons[0].interactable = false;
            _buttons[2].interactable = false;
            _buttons[4].interactable = false;
            _buttons[6].interactable = false;
            _buttons[8].interactable = false;
        }
        else
        {
            _buttons[0].interactable = true;
            _buttons[2].interactable = true;
            _buttons[4].interactable = true;
            _buttons[6].interactable = true;
            _buttons[8].interactable = true;
        }
        _buttons[1].interactable = (entity.mainStats.Strength == 1) ? false : true;
        _buttons[3].interactable = (entity.mainStats.Endurance == 1) ? false : true;
        _buttons[5].interactable = (entity.mainStats.Vigilance == 1) ? false : true;
        _buttons[7].interactable = (entity.mainStats.Influence == 1) ? false : true;
        _buttons[9].interactable = (entity.mainStats.Agility == 1) ? false : true;
        // Children 0 to 4 hold each value's Text as their second child. The points text in child 5
        // sits one level deeper.
        transform.GetChild(0).GetChild(1).GetComponent<Text>().text = entity.mainStats.Strength + string.Empty;
        transform.GetChild(1).GetChild(1).GetComponent<Text>().text = entity.mainStats.Endurance + string.Empty;
        transform.GetChild(2).GetChild(1).GetComponent<Text>().text = entity.mainStats.Vigilance + string.Empty;
        transform.GetChild(3).GetChild(1).GetComponent<Text>().text = entity.mainStats.Influence + string.Empty;
        transform.GetChild(4).GetChild(1).GetComponent<Text>().text = entity.mainStats.Agility + string.Empty;
        transform.GetChild(5).GetChild(1).GetChild(1).GetComponent<Text>().text = entity.mainStats.PtsLeft + " pts";
    }

    #region Tools
    /// <summary>
    /// Returns the amount to add, 1 or 0, so a press with no points left leaves the attribute
    /// unchanged.
    /// </summary>
    int Up()
    {
        if (entity.mainStats.PtsLeft > 0)
        {
            entity.mainStats.PtsLeft--;
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Refuses at 1 or below; otherwise it returns the point to the pool. Example: Strength 3
    /// becomes 2 and PtsLeft goes up by 1.
    /// </summary>
    int Down(int attribute)
    {
        if (attribute > 1)
        {
            entity.mainStats.PtsLeft++;
            return 1;
        }
        return 0;
    }
    #endregion

    #region CallsFunctions

    public void ButtonUpStrength() { entity.mainStats.Strength += Up(); }
    public void ButtonDownStrength() { entity.mainStats.Strength -= Down(entity.mainStats.Strength); }
    /// <summary>
    /// Only the Endurance buttons re-run UpdateStats. Changes to the other attributes reach the
    /// derived stats only when UpdateStats runs again.
    /// </summary>
    public void ButtonUpEndurance() { entity.mainStats.Endurance += Up(); entity.UpdateStats(); }
    public void ButtonDownEndurance() { entity.mainStats.Endurance -= Down(entity.mainStats.Endurance); entity.UpdateStats(); }
    public void ButtonUpVigilance() { entity.mainStats.Vigilance += Up(); }
    public void ButtonDownVigilance() { entity.mainStats.Vigilance -= Down(entity.mainStats.Vigilance); }
    public void ButtonUpInfluence() { entity.mainStats.Influence += Up(); }
    public void ButtonDownInfluence() { entity.mainStats.Influence -= Down(entity.mainStats.Influence); }
    public void ButtonUpAgility() { entity.mainStats.Agility += Up(); }
    public void ButtonDownAgility() { entity.mainStats.Agility -= Down(entity.mainStats.Agility); }
    public void ButtonOk(GameObject open)
    {
        open.SetActive(true);
        gameObject.SetActive(false);
    }
    #endregion
}
