/*
 * Holds one character's identity and three stat groups. UpdateStats derives health, survival
 * maxima and combat values from the five main stats. ResetStats and CopyStats replace the nested
 * stat objects with new instances, so references taken earlier to mainStats, survival or stats
 * stop tracking the entity. Awake takes the Id from names containing "Datas". InitDatas copies
 * such a holder into a spawned body and then destroys the holder. SetDamage and GetHeal keep
 * Health between 0 and MaxHealth.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class Entity : MonoBehaviour
{
    #region Relative to the sheet of SaWo [_ STATS]
    //game
    [SerializeField] private string _name, _clan;
    /// <summary>
    /// There is no public setter. The Id changes only through Awake, CopyStats or the constructors.
    /// </summary>
    [SerializeField] private int _id;
    public MainStats mainStats = new MainStats();
    public Survival survival = new Survival();
    public DetailStats stats = new DetailStats();
    
    [SerializeField] private Color _color;
    [SerializeField] private bool _ismale = true, _haveclan = true;
    #endregion
    #region SourceCode
    public Entity()
    {
        _id = 0;
        ResetStats();
    }
    public Entity(Entity ent)
    {
        CopyStats(ent);
    }
    #endregion
    #region Getters/Setters
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public bool Ismale
    {
        get { return _ismale; }
        set { _ismale = value; }
    }
    public bool Haveclan
    {
        get { return _haveclan; }
        set { _haveclan = value; }
    }
    public string Clan { get { return _clan; } set { _clan = value; } }
    public int Id { get { return _id; } }
    public Color Appearance { get { return _color; } set { _color = value; } }
    #endregion
    #region Functions
    /// <summary>
    /// Afterwards every attribute is 1 with 5 points to spend, and the derived values are
    /// recomputed from them. Id, Haveclan and Ismale are left unchanged.
    /// </summary>
    public void ResetStats()
    {
        _name = string.Empty;
        _clan = string.Empty;
        _color = Color.white;
        mainStats = new MainStats();
        survival = new Survival();
        stats = new DetailStats();
        UpdateStats();
    }
    /// <summary>
    /// Init datas of entity (the one respawning)
    /// </summary>
    /// <param name="data">Datas not changed</param>
    public void InitDatas(GameObject data)
    {
        // CopyStats does not copy Haveclan or Ismale, so the body keeps its own values for those.
        CopyStats(data.GetComponent<Entity>());
        // Renderer.material gives each child renderer its own material instance, which is then
        // tinted with the copied colour.
        foreach (Renderer r in GetComponentsInChildren<Renderer>()) { r.material.color = this.Appearance; }
        // The holder is destroyed after copying, so each holder can feed only one body.
        Destroy(data);
    }
    /// <summary>
    /// Copy the datas of one entity
    /// </summary>
    /// <param name="src">The entity source to copy</param>
    protected void CopyStats(Entity src)
    {
        // The Id is copied too, so a spawned body keeps its holder's Id. The nested stats go
        // through copy constructors, so later edits to one entity do not reach the other.
        _id = src.Id;
        _name = src.Name;
        _clan = src.Clan;
        _color = src.Appearance;
        mainStats = new MainStats(src.mainStats);
        survival = new Survival(src.survival);
        stats = new DetailStats(src.stats);
    }
    /// <summary>
    /// Update secondary stats by main stats
    /// </summary>
    public void UpdateStats()
    {
        //End
        stats.MaxHealth = 20 * mainStats.Endurance + stats.Level * 5 + 100;
        // Every call refills Health to the new maximum. With Endurance 1 and Level 1, MaxHealth is
        // 20 + 5 + 100 = 125, and SpeedHeal is 1/2 + 1 = 1 because of integer division.
        stats.Health = stats.MaxHealth;
        stats.SpeedHeal = mainStats.Endurance / 2 + 1;
        //Survival
        survival.Maxhunger = 5 * mainStats.Endurance + 60;
        // Each survival meter is also refilled to its maximum. Endurance 1 gives hunger 65, thirst
        // 45 and energy 55.
        survival.Hunger = survival.Maxhunger;
        survival.Maxthirst = 5 * mainStats.Endurance + 40;
        survival.Thirst = survival.Maxthirst;
        survival.Maxnrj = 5 * mainStats.Endurance + 50;
        survival.Nrj = survival.Maxnrj;
        //Agi
        stats.Armor = 10 * mainStats.Agility;
        // Integer division: Agility 3 gives 50 + 1 = 51.
        stats.SpeedAttack = 50 + mainStats.Agility / 2;
        //Str
        stats.Damage = 20 * mainStats.Strength;
        // DamageCC is twice Damage, so Damage must be assigned first.
        stats.DamageCC = 2 * stats.Damage;
        //Vig
        stats.CC = 5 * mainStats.Vigilance;
        //Inf
        stats.Recrute = 10 * mainStats.Influence;
        stats.Leadership = 10 * mainStats.Influence;
        //Agi
        stats.SpeedMove = 6f + mainStats.Agility / 2f;// camera tps/fps speed
        //Vig
        stats.DetectPrey = 10 * mainStats.Vigilance;
        // SpeedMove above uses float division, so Agility 3 gives 6 + 1.5 = 7.5, unlike
        // SpeedAttack. All three detection ranges equal 10 × Vigilance.
        stats.DetectPredator = 10 * mainStats.Vigilance;
        stats.DetectClans = 10 * mainStats.Vigilance;
    }
    /// <summary>
    /// The regex takes the first run of digits, so "Datas(2)" gives Id 2. Objects without "Datas"
    /// in their name are left untouched here.
    /// </summary>
    private void Awake()
    {
        if (transform.name.IndexOf("Datas") != -1)
        { _id = int.Parse(Regex.Match(transform.name, @"\d+").Value); }
    }
    #endregion
    #region private_Functions
    /// <summary>
    /// Clamps at 0: Health 10 with damage 15 gives 0, not -5.
    /// </summary>
    private void SetDamage(int damage)
    {
        if (stats.Health - damage > 0) { stats.Health -= damage; }
        else { stats.Health = 0; }
    }
    /// <summary>
    /// Clamps at MaxHealth: 120 of 125 plus a heal of 10 gives 125.
    /// </summary>
    private void GetHeal(int heal)
    {
        if (stats.Health + heal > stats.MaxHealth) { stats.Health = stats.MaxHealth; }
        else { stats.Health += heal; }
    }
    #endregion
    #region StructStats
    [System.Serializable]
    public class MainStats
    {
        /// <summary>
        /// A new MainStats starts with 5 points to spend and every attribute at 1. MainStatsMenu
        /// never lowers an attribute below 1.
        /// </summary>
        [SerializeField] private int _ptsLeft = 5;
        [SerializeField] private int _strength = 1, _endurance = 1, _vigilance = 1, _influence = 1, _agility = 1;
        public MainStats()
        {
        }
        public MainStats(MainStats src)
        {
            this._ptsLeft = src.PtsLeft;
            this._strength = src.Strength;
            this._endurance = src.Endurance;
            this._vigilance = src.Vigilance;
            this._influence = src.Influence;
            this._agility = src.Agility;
        }
        #region Getters
        public int PtsLeft { get { return _ptsLeft; } set { _ptsLeft = value; } }
        public int Strength { get { return _strength; } set { _strength = value; } }
        public int Endurance { get { return _endurance; } set { _endurance = value; } }
        public int Vigilance { get { return _vigilance; } set { _vigilance = value; } }
        public int Influence { get { return _influence; } set { _influence = value; } }
        public int Agility { get { return _agility; } set { _agility = value; } }
        #endregion
    }
    [System.Serializable]
    public class Survival
    {
        /// <summary>
        /// All survival values stay 0 until UpdateStats fills them.
        /// </summary>
        [SerializeField] private int _maxhunger, _hunger;
        [SerializeField] private int _maxthirst, _thirst;
        [SerializeField] private int _maxnrj, _nrj;
        public Survival()
        {
        }
        public Survival(Survival src)
        {
            this._maxhunger = src.Maxhunger;
            this._hunger = src.Hunger;
            this._maxthirst = src.Maxthirst;
            this._thirst = src.Thirst;
            this._maxnrj = src.Maxnrj;
            this._nrj = src.Nrj;
        }
        #region Getters
        public int Maxhunger { get { return _maxhunger; } set { _maxhunger = value; } }
        public int Hunger { get { return _hunger; } set { _hunger = value; } }
        public int Maxthirst { get { return _maxthirst; } set { _maxthirst = value; } }
        public int Thirst { get { return _thirst; } set { _thirst = value; } }
        public int Maxnrj { get { return _maxnrj; } set { _maxnrj = value; } }
        public int Nrj { get { return _nrj; } set { _nrj = value; } }
        #endregion
    }
    [System.Serializable]
    public class DetailStats
    {
        /// <summary>
        /// Level starts at 1 and adds 5 to MaxHealth per level.
        /// </summary>
        [SerializeField] private int _level = 1;
        //Vie
        [SerializeField] private int _maxHealth, _health;
        [SerializeField] private int _speedHeal;
        //Agi
        [SerializeField] private int _armor, _speedAttack;
        //Str
        [SerializeField] private int _damage, _damageCC;
        //Vig 
        [SerializeField] private int _cc;
        //Inf
        [SerializeField] private int _recrute, _leadership;
        //Agi
        [SerializeField] private float _speedMove;
        //Vig
        [SerializeField] private int _detectPrey, _detectPredator, _detectClans;
        public DetailStats()
        {
        }
        public DetailStats(DetailStats src)
        {
            this._level = src.Level;
            this._maxHealth = src.MaxHealth;
            this._health = src.Health;
            this._speedHeal = src.SpeedHeal;
            this._armor = src.Armor;
            this._speedAttack = src.SpeedAttack;
            this._damage = src.Damage;
            this._damageCC = src.DamageCC;
            this._cc = src.CC;
            this._recrute = src.Recrute;
            this._leadership = src.Leadership;
            this._speedMove = src.SpeedMove;
            this._detectPrey = src.DetectPrey;
            this._detectPredator = src.DetectPredator;
            this._detectClans = src.DetectClans;
        }
        #region Getters
        public int Level { get { return _level; } set { _level = value; } }
        public int MaxHealth { get { return _maxHealth; } set { _maxHealth = value; } }
        public int Health { get { return _health; } set { _health = value; } }
        public int SpeedHeal { get { return _speedHeal; } set { _speedHeal = value; } }
        public int Armor { get { return _armor; } set { _armor = value; } }
        public int SpeedAttack { get { return _speedAttack; } set { _speedAttack = value; } }
        public int Damage { get { return _damage; } set { _damage = value; } }
        public int DamageCC { get { return _damageCC; } set { _damageCC = value; } }
        public int CC { get { return _cc; } set { _cc = value; } }
        public int Recrute { get { return _recrute; } set { _recrute = value; } }
        public int Leadership { get { return _leadership; } set { _leadership = value; } }
        public float SpeedMove { get { return _speedMove; } set { _speedMove = value; } }
        public int DetectPrey { get { return _detectPrey; } set { _detectPrey = value; } }
        public int DetectPredator { get { return _detectPredator; } set { _detectPredator = value; } }
        public int DetectClans { get { return _detectClans; } set { _detectClans = value; } }
        #endregion
    }
    #endregion
}
