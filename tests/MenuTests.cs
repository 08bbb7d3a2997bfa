/*
 * End-to-end checks of the menu scene, driven by clicks, typing and toggles. Each test starts from
 * a freshly reset engine and a freshly loaded menu through Session. Sheet() reads the character
 * shown on the sheet, and Party() sets the player's clan through the Edit form first. The tests
 * cover navigation, the sheet's text, stepping through the party, the New and Edit forms, stat
 * points, and loading the game with the kept party.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the user does in the menu scene, typed as a user would.
    /// </summary>
    public class MenuTests : Session
    {
        [Fact]
        public void MainMenuOpensTheMenusAndQuits()
        {
            Run("click Play");
            Assert.True(Shown("PlayMenu"));
            Assert.False(Shown("MainMenu"));
            Run("click Character");
            Assert.True(Shown("CharacterButtons"));
            Assert.True(Shown("Wolfy"));
            // Back closes the appearance with the character menu.
            Run("click BackToPlay");
            Assert.True(Shown("PlayMenu"));
            Assert.False(Shown("CharacterMenu"));
            Assert.False(Shown("Appearance"));
            Run("click BackToMain", "click Quit");
            Assert.False(Application.isPlaying);
        }

        [Fact]
        public void SheetShowsThePlayerAndRandomRerollsIt()
        {
            Run("click Play", "click Character");
            Entity player = Sheet();
            Entity.MainStats m = player.mainStats;
            Text name = Find<Text>("NameClan");
            Assert.Equal(1, player.Id);
            Assert.Equal(player.Haveclan ? player.Name + " of the " + player.Clan + " clan" : player.Name, name.text);
            // The player's name is drawn in blue; companions' names are black, as the arrows test
            // checks.
            Assert.Equal(Color.blue, name.color);
            Assert.Equal(player.Haveclan, Shown("Arrows"));
            Assert.Equal(m.Strength + "\n" + m.Endurance + "\n" + m.Vigilance + "\n" + m.Influence + "\n" + m.Agility,
                Find<Text>("MainStatsValuesText").text);
            // For example, Endurance 2 gives health 145 and hunger 70, the figures the stats test
            // checks after one EnduranceUp.
            int health = 20 * m.Endurance + 105, hunger = 5 * m.Endurance + 60, thirst = 5 * m.Endurance + 40, energy = 5 * m.Endurance + 50;
            Assert.Equal((player.Ismale ? "Male" : "Female") + "\n_____\n" + health + "/" + health + "\n" + hunger + "/" + hunger
                + "\n" + thirst + "/" + thirst + "\n" + energy + "/" + energy + "\n", Find<Text>("SurvivalRacialText").text);
            // Agility / 2 is integer division, so Agility 3 gives 51.
            Assert.Equal("1\n" + 10 * m.Agility + "\n" + 20 * m.Strength + "\n" + (50 + m.Agility / 2) + "\n" + 5 * m.Vigilance + "\n"
                + 10 * m.Influence + "\n" + 10 * m.Influence + "\n" + 10 * m.Vigilance + "\n" + 10 * m.Vigilance + "\n" + 10 * m.Vigilance + "\n",
                Find<Text>("DetailStatsText").text);
            // Random characters spend all of their five points.
            Assert.Equal(0, m.PtsLeft);
            // Every stat starts at 1, so five base points plus the five spent make 10.
            Assert.Equal(10, m.Strength + m.Endurance + m.Vigilance + m.Influence + m.Agility);

            Color before = player.Appearance;
            Run("click Random");
            // A reroll can in principle give back the same colour, but a repeat is not expected.
            Assert.NotEqual(before, player.Appearance);
            // Every renderer of the Wolfy model takes on the new colour.
            foreach (Renderer r in GameObject.Find("Wolfy").GetComponentsInChildren<Renderer>())
            { Assert.Equal(player.Appearance, r.material.color); }
        }

        [Fact]
        public void ArrowsStepThroughThePartyWithThePlayersClan()
        {
            Party(true);
            Text name = Find<Text>("NameClan");
            // Right steps 2, 3, then wraps back to 1.
            foreach (int id in new[] { 2, 3, 1 })
            {
                Run("click Right");
                Assert.Equal(id, Sheet().Id);
            }
            // Left from 1 wraps back to 3.
            Run("click Left");
            Entity companion = Sheet();
            Assert.Equal(3, companion.Id);
            // A companion shares the player's clan, which Party set to Wolves.
            Assert.Equal(companion.Name + " of the Wolves clan", name.text);
            Assert.Equal(Color.black, name.color);
        }

        [Fact]
        public void NewResetsTheCharacterAndOkChecksTheForm()
        {
            Run("click Play", "click Character", "click New");
            Entity player = Sheet();
            Assert.Equal(string.Empty, Find<InputField>("NameField").text);
            Assert.Equal(5, player.mainStats.PtsLeft);
            Assert.Equal(Color.white, player.Appearance);

            // The space makes the name fail the letters-and-numbers check.
            Run("type NameField Bad name", "click FormOK");
            Assert.Equal("Incorrect characters\n(letters, numbers)", Find<Text>("NameError").text);
            if (!Find<Toggle>("Clan").isOn) { Run("toggle Clan"); }
            // An empty clan with the toggle on is rejected even though the name now passes.
            Run("type NameField Odin", "type ClanField", "click FormOK");
            Assert.Equal(string.Empty, Find<Text>("NameError").text);
            Assert.Equal("Incorrect characters\n(letters, numbers)", Find<Text>("ClanError").text);
            Run("type ClanField Wolves", "click FormOK");
            // Stats are checked last, so this error appears only after the name and clan pass.
            Assert.Equal("There are 5 points left.", Find<Text>("PointsError").text);
            Run("click EditStats", "click StrengthUp", "click StrengthUp", "click StrengthUp", "click StrengthUp", "click StatsOK", "click FormOK");
            // The wording switches to the singular at exactly 1 point.
            Assert.Equal("There is 1 point left.", Find<Text>("PointsError").text);

            // The last point spent leaves 0, and the form closes.
            Run("click EditStats", "click AgilityUp", "click StatsOK", "click FormOK");
            Assert.True(Shown("CharacterButtons"));
            Assert.False(Shown("NewCharacter"));
            Assert.Equal("Odin", player.Name);
            Assert.Equal("Wolves", player.Clan);
        }

        [Fact]
        public void EditFillsTheFormAndLocksTheClanOfACompanion()
        {
            Entity player = Party(true);
            Run("click Edit");
            Assert.Equal(player.Name, Find<InputField>("NameField").text);
            Assert.Equal("Wolves", Find<InputField>("ClanField").text);
            Assert.Equal(player.Ismale, Find<Toggle>("Male").isOn);
            bool male = player.Ismale;
            Color colour = player.Appearance;
            // Each random button writes straight into the character, so the checks below need no
            // FormOK.
            Run("toggle Male", "click RandomName", "click RandomClan", "click RandomAppearance", "click RandomStats");
            Assert.Equal(!male, player.Ismale);
            Assert.Equal(Find<InputField>("NameField").text, player.Name);
            Assert.NotEmpty(player.Name);
            // RandomClan picks one of these three strings.
            Assert.Contains(player.Clan, new[] { "1", "2", "3" });
            Assert.NotEqual(colour, player.Appearance);
            // RandomStats spends all five points.
            Assert.Equal(0, player.mainStats.PtsLeft);

            Run("click FormOK", "click Right", "click Edit");
            Assert.Equal(2, Sheet().Id);
            // A companion's clan follows the player's, so every clan control is locked.
            Assert.False(Find<Toggle>("Clan").interactable);
            Assert.False(Find<InputField>("ClanField").interactable);
            Assert.False(Find<Button>("RandomClan").interactable);
        }

        [Fact]
        public void MainStatisticsSpendAndGiveBackPointsWithinTheLimits()
        {
            Run("click Play", "click Character", "click New", "click EditStats");
            Entity player = Sheet();
            // Down is disabled at the minimum of 1.
            Assert.False(Find<Button>("EnduranceDown").interactable);
            Run("click EnduranceUp");
            Assert.Equal(2, player.mainStats.Endurance);
            Assert.Equal(145, player.stats.MaxHealth);
            Assert.Equal(70, player.survival.Maxhunger);
            Assert.Equal("4 pts", Find<Text>("PointsBoxText").text);
            Assert.True(Find<Button>("EnduranceDown").interactable);
            // The second Down click does nothing, so Endurance stays at 1 and all 5 points return;
            // health falls back to 20 × 1 + 105 = 125.
            Run("click EnduranceDown", "click EnduranceDown");
            Assert.Equal(1, player.mainStats.Endurance);
            Assert.Equal(125, player.stats.MaxHealth);
            Assert.Equal(5, player.mainStats.PtsLeft);

            // Five clicks spend all the points; the sixth has no effect, leaving Vigilance at 6.
            Run("click VigilanceUp", "click VigilanceUp", "click VigilanceUp", "click VigilanceUp", "click VigilanceUp", "click VigilanceUp");
            Assert.Equal(6, player.mainStats.Vigilance);
            Assert.Equal(0, player.mainStats.PtsLeft);
            // With no points left, every Up button is disabled.
            Assert.False(Find<Button>("StrengthUp").interactable);
            Assert.Equal("6", Find<Text>("VigilanceValue").text);
            Run("click StatsOK");
            Assert.True(Shown("NewCharacter"));
        }

        [Theory]
        [InlineData(true, 3)]
        [InlineData(false, 1)]
        public void PlayKeepsThePartyAndAKeyLoadsTheGame(bool clan, int kept)
        {
            Party(clan);
            // Four frames bring the load to its prompt, as in GameTests.EnterGame.
            Run("click PlayParty", "frames 4");
            Assert.Equal(kept, GameObject.FindGameObjectsWithTag("Data").Length);
            Assert.Equal(100f, Find<Slider>("Progress").value);
            Assert.True(Find<Text>("PressKey").enabled);
            Assert.False(Shown("HUD"));
            Run("key Return");
            Assert.True(Shown("HUD"));
            Assert.False(Shown("Canvas"));
            // No frame runs after the key, so the kept Data objects are still present; GameTests
            // shows that the next frame spawns from them and leaves none.
            Assert.Equal(kept, GameObject.FindGameObjectsWithTag("Data").Length);
        }
    }
}
