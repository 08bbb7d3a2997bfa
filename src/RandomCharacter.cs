/*
 * Fills an Entity with a random sex, name, optional clan, body colour and main stats, using
 * UnityEngine.Random throughout. RandAll calls the other helpers in order, then lets the entity
 * recompute its derived stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomCharacter : MonoBehaviour {
    private List<string> _namesMale = new List<string> {"Jorvar", "Ulvar", "Dagur", "Marlow", "Sigur", "Alfus",
        "Odros", "Tokyr", "Ulrik", "Kuvoi", "Amir", "Egor", "Enok", "Bors", "Asgeir"};
    private List<string> _namesFem = new List<string> {"Inesa", "Surya", "Lahti", "Elka", "Lyma", "Possi",
        "Atess", "Soara", "Oska", "Azea", "Lyth", "Opal", "Atka", "Edlyn"};
    private List<string> _clans = new List<string> {"1", "2", "3" };

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Mutates and returns the same entity. Only the entity with Id 1 gets a clan roll; others keep
    /// whatever clan fields they had.
    /// </summary>
    public Entity RandAll(Entity def_char)
    {
        def_char.Ismale = Rand50_50();
        def_char.Name = RandName(def_char.Ismale);
        if (def_char.Id == 1)
        {
            def_char.Haveclan = Rand50_50();
            def_char.Clan = RandClan(def_char.Haveclan);
        }
        def_char.Appearance = RandAppearance();

        def_char.mainStats = RandMainStats();
        // Runs after the new main stats are set, so derived values follow them.
        def_char.UpdateStats();
        return (def_char);
    }

    public bool Rand50_50()
    {
        // The integer overload excludes the upper bound, so this yields 0 or 1 with equal odds.
        if (Random.Range(0, 2) == 0) {
            return (false);
        }
        return (true);
    }

    public string RandName(bool isMale)
    {
        string name;

        if (isMale){
            // The exclusive upper bound keeps the index inside the list.
            name = _namesMale[Random.Range(0, _namesMale.Count)];
        }
        else{
            name = _namesFem[Random.Range(0, _namesFem.Count)];
        }
        return name;
    }

    public string RandClan(bool haveClan)
    {
        // Without a clan, the result stays null.
        string clan = null;

        if (haveClan){
            clan = _clans[Random.Range(0, _clans.Count)];
        }
        return clan;
    }

    public Color RandAppearance()
    {
        // Each RGB channel is random in 0–1, and alpha is 1.
        return new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
    }

    public Entity.MainStats RandMainStats()
    {
        Entity.MainStats ms = new Entity.MainStats();
        // Spends the starting point pool one point at a time. With 10 points, the five stats
        // receive 10 increments in total, each going to a uniformly chosen stat; a pool of zero or
        // less adds nothing.
        int pts_left = ms.PtsLeft;

        while (pts_left > 0){
            switch (Random.Range(0, 5)){
                case 0:
                    ms.Strength++;
                    break;
                case 1:
                    ms.Endurance++;
                    break;
                case 2:
                    ms.Vigilance++;
                    break;
                case 3:
                    ms.Influence++;
                    break;
                case 4:
                    ms.Agility++;
                    break;
            }
            pts_left -= 1;
        }
        // Marks the pool as fully spent.
        ms.PtsLeft = 0;
        return (ms);
    }
}
