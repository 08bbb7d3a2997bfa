/*
 * Shows the character sheet for the Entity on this GameObject. Start caches the UI Text fields and
 * the model renderers by object name and child position, and Update rewrites every field from the
 * entity each frame. Start must have run before UpdateSheet is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sheet : MonoBehaviour
{

    private GameObject _arrows;

    private Entity entity;

    private Text _nameClan;

    private Text _survivalRacial;
    private Text _mainStats;
    private Text _detail;

    private Renderer[] _appearance;

    public void Start()
    {
        _nameClan = GameObject.Find("Sheet").transform.GetChild(0).GetComponent<Text>();
        // Every renderer under the object named "Wolfy" is tinted with the entity's colour.
        _appearance = GameObject.Find("Wolfy").GetComponentsInChildren<Renderer>();
        _mainStats = GameObject.Find("MainStats").transform.GetChild(1).GetChild(1).GetComponent<Text>();
        _survivalRacial = GameObject.Find("SurvivalRacial").transform.GetChild(1).GetComponent<Text>();
        _detail = GameObject.Find("DetailStats").transform.GetChild(1).GetComponent<Text>();
        _arrows = GameObject.Find("Arrows");

    }

    public void UpdateSheet(){
        entity = GetComponent<Entity>();
        //maj de la partie haute de la fiche
        _nameClan.text = entity.Name;
        if (entity.Haveclan){
            // A clan turns, for example, "Ulvar" into "Ulvar of the 2 clan" and shows the arrows;
            // without a clan the arrows are hidden.
            _nameClan.text += " of the " + entity.Clan + " clan";
            _arrows.SetActive(true);
        }else{
            _arrows.SetActive(false);
        }

        Debug.Log("iiiii " + entity.Id);
        // The entity with Id 1 is written in blue, and any other in black.
        if (entity.Id == 1){
            _nameClan.color = Color.blue;
        }else{
            _nameClan.color = Color.black;
        }

        //maj de la partie basse
        _mainStats.text = entity.mainStats.Strength+"\n"+entity.mainStats.Endurance+"\n"+entity.mainStats.Vigilance+"\n"+
            entity.mainStats.Influence+"\n"+entity.mainStats.Agility;

        // Writes the sex line, a separator, then four current/max pairs drawn from stats and
        // survival.
        _survivalRacial.text = (entity.Ismale == true) ? "Male\n" : "Female\n";
        _survivalRacial.text += "_____\n" + entity.stats.Health+"/"+entity.stats.MaxHealth+"\n"+ entity.survival.Hunger
            +"/"+ entity.survival.Maxhunger+"\n" + entity.survival.Thirst +"/"+entity.survival.Maxthirst
            + "\n"+ entity.survival.Nrj +"/"+ entity.survival.Maxnrj + "\n";


        // Writes ten derived stats, one per line, in a fixed order.
        _detail.text = entity.stats.Level +"\n"+ entity.stats.Armor +"\n"+entity.stats.Damage+"\n"+ entity.stats.SpeedAttack
            +"\n"+entity.stats.CC +"\n"+entity.stats.Leadership + "\n"+entity.stats.Recrute+"\n"+ entity.stats.DetectPrey
            +"\n"+entity.stats.DetectPredator +"\n"+ entity.stats.DetectClans+"\n";

        //cosmetique maj
        foreach(Renderer r in _appearance){
            // Reading Renderer.material gives each renderer its own material instance, so the tint
            // does not change the shared material.
            r.material.color = entity.Appearance;
        }


    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes every frame, so changes to the entity appear without an explicit call.
        UpdateSheet();
        
    }
}
