using System.IO;
using Example;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts the game from nothing, as example/ does, and types commands into it.
    /// </summary>
    public abstract class Session
    {
        protected Session()
        {
            Engine.Reset();
            Scenes.Load();
        }

        protected static string Run(params string[] lines)
        {
            StringWriter output = new StringWriter();
            foreach (string line in lines) { Commands.Run(line, output); }
            return output.ToString();
        }

        protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

        protected static bool Shown(string name) { return GameObject.Find(name) != null; }

        /// <summary>
        /// The character whose sheet is shown.
        /// </summary>
        protected static Entity Sheet() { return GameObject.FindGameObjectsWithTag("Data")[0].GetComponent<Entity>(); }

        /// <summary>
        /// Opens the character menu and gives the player a clan, or takes it away, through the Edit form.
        /// </summary>
        protected static Entity Party(bool clan)
        {
            Run("click Play", "click Character", "click Edit");
            if (Find<Toggle>("Clan").isOn != clan) { Run("toggle Clan"); }
            Run("type ClanField Wolves", "click FormOK");
            return Sheet();
        }
    }
}
