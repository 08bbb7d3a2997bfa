/*
 * Edits the name, sex, clan, appearance and main stats of the Entity that CharacterMenu hands in.
 * When restart is set, the next Update loads the entity into the toggles and inputs. After that,
 * every Update writes the controls back into the entity, so edits apply with no confirm step. The
 * clan controls are editable only when the entity has Id 1. ButtonOk only validates the fields and
 * switches panels.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class NewCharacter : MonoBehaviour
{
    public Entity entity;
    private Toggle[] _toggle;
    private InputField[] _inputField;
    private Button _buttonClan;
    private RandomCharacter _scriptRand;
    public bool restart = false;
    // Use this for initialization
    void Start()
    {
        // Toggles follow hierarchy order: 0 and 1 are set as opposites from Ismale, and 2 is
        // has-clan. Input 0 is the name and input 1 is the clan.
        _toggle = transform.GetComponentsInChildren<Toggle>();
        _inputField = transform.GetComponentsInChildren<InputField>();
        _scriptRand = transform.GetComponentInParent<RandomCharacter>();
        // The random-clan button is the second child of the clan input's parent.
        _buttonClan = _inputField[1].transform.parent.GetChild(1).GetComponent<Button>();
    }
    #region CallsFunctions
    public void ButtonRandName()
    {
        Text text = transform.GetChild(1).GetChild(2).GetComponent<Text>();
        _inputField[0].text = _scriptRand.RandName(entity.Ismale);
        text.text = string.Empty;
    }
    public void ButtonRandClan()
    {
        Text text = transform.GetChild(2).GetChild(2).GetComponent<Text>();
        _inputField[1].text = _scriptRand.RandClan(entity.Haveclan);
        text.text = string.Empty;
    }
    public void ButtonRandAppearance()
    {
        entity.Appearance = _scriptRand.RandAppearance();
    }
    public void ButtonRandMainStats()
    {
        Text text = transform.GetChild(4).GetChild(1).GetComponent<Text>();
        // Replaces mainStats with a new object, then recomputes the derived stats from it.
        entity.mainStats = _scriptRand.RandMainStats();
        entity.UpdateStats();
        text.text = string.Empty;
    }
    public void ButtonOk(GameObject open)
    {
        Text text = transform.GetChild(1).GetChild(2).GetComponent<Text>();
        // The name must be one or more ASCII letters or digits, so an empty name fails.
        if (!Regex.IsMatch(_inputField[0].text, @"^[a-zA-Z0-9]+$"))
        {
            text.text = "Incorrect characters\n(letters, numbers)";
            return;
        }
        else { text.text = string.Empty; }
        text = transform.GetChild(2).GetChild(2).GetComponent<Text>();
        // The clan is checked only when the has-clan toggle is on and the entity has Id 1, which
        // is the same case in which Update allows clan editing.
        if (!Regex.IsMatch(_inputField[1].text, @"^[a-zA-Z0-9]+$") && _toggle[2].isOn && entity.Id == 1)
        {
            text.text = "Incorrect characters\n(letters, numbers)";
            return;
        }
        else { text.text = string.Empty; }
        text = transform.GetChild(4).GetChild(1).GetComponent<Text>();
        // All points must be spent. A single remaining point gets the singular wording.
        if (entity.mainStats.PtsLeft > 0)
        {
            text.text = (entity.mainStats.PtsLeft > 1) ?
                "There are " + entity.mainStats.PtsLeft + " points left." : "There is " + entity.mainStats.PtsLeft + " point left.";
            return;
        }
        else { text.text = string.Empty; }
        open.SetActive(true);
        gameObject.SetActive(false);
    }
    #endregion
    public void SetDatas()
    {
        if (entity.Ismale)
        {
            _toggle[0].isOn = true;
            _toggle[1].isOn = false;
        }
        else
        {
            _toggle[0].isOn = false;
            _toggle[1].isOn = true;
        }
        _toggle[2].isOn = entity.Haveclan;
        _inputField[0].text = entity.Name;
        _inputField[1].text = entity.Clan;
        // Clearing restart makes the fields load once; after that they are left to the user.
        restart = false;
    }

    private void GetDatas()
    {
        entity.Name = _inputField[0].text;
        entity.Clan = _inputField[1].text;
        entity.Haveclan = _toggle[2].isOn;
        // Ismale follows toggle 0 only; toggle 1 is never read.
        entity.Ismale = _toggle[0].isOn;
    }
    // Update is called once per frame
    void Update()
    {
        // SetDatas runs before GetDatas in the same frame, so the entity's values reach the
        // controls before the controls are written back.
        if (restart) { SetDatas(); }
        if (entity.Id == 1)
        {
            _toggle[2].interactable = true;
            _inputField[1].interactable = _toggle[2].isOn;
            _buttonClan.interactable = _toggle[2].isOn;
        }
        else {  _toggle[2].interactable = false; _inputField[1].interactable = false; _buttonClan.interactable = false; }
        GetDatas();
    }
}
