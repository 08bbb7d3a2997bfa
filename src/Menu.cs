/*
 * Runs the main menu. Start caches and hides the sub-panels, and the button handlers swap which
 * panel is active. The play button imports character data and loads scene index 1 in the
 * background behind a loading screen with a progress bar. The scene is activated only once loading
 * is ready and the player presses any key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

	private GameObject _main_menu, _play_menu, _char_menu, _loading, _appearance;
    private Slider _slider;
    private Text _enterScene;

	// Use this for initialization
	void Start () {
		_main_menu = GameObject.Find("MainMenu");
		_play_menu = GameObject.Find("PlayMenu");
        _char_menu = GameObject.Find("CharacterMenu");
        _appearance = GameObject.Find("Appearance");
        // All panels are looked up before any is hidden, since GameObject.Find returns only active
        // objects.
        _loading = GameObject.Find("LoadingScreen");
        _slider = _loading.GetComponentInChildren<Slider>();
        // The prompt text is the loading screen's third child and stays hidden until loading is
        // ready.
        _enterScene = _loading.transform.GetChild(2).GetComponent<Text>();

        _play_menu.SetActive(false);
		_char_menu.SetActive(false);
        _appearance.SetActive(false);
        _loading.SetActive(false);
        _enterScene.enabled = false;
    }

	// Update is called once per frame
	void Update () {

	}

    public void PlayMenu()
    {
        _main_menu.SetActive(false);
		_play_menu.SetActive(true);
    }

	 public void CharacterMenu()
    {
        _play_menu.SetActive(false);
		_char_menu.SetActive(true);
        _appearance.SetActive(true);
    }

    public void BackMenu(GameObject open)
    {
        // Finds the first active child of this menu, which is the panel being left.
        int i = 0;
        while (i < transform.childCount)
        {
            if (transform.GetChild(i).gameObject.activeInHierarchy)
                break;
            i++;
        }
		transform.GetChild(i).gameObject.SetActive(false);
        // The appearance panel is shown alongside the character menu, so leaving that menu hides
        // it too.
        if (transform.GetChild(i).gameObject == _char_menu)
            _appearance.SetActive(false);
		open.SetActive(true);
    }

    public void Quit()
    {
        Application.Quit();
    }

    //button pour lancer la scene
    public void ButtonOkLoadParty(){
        // Character data is imported before the character menu is deactivated.
        _char_menu.GetComponent<CharacterMenu>().DataImport();
        _play_menu.SetActive(false);
        _char_menu.SetActive(false);
        _loading.SetActive(true);
        StartCoroutine("LoadGame");
    }

    //Lancement asynchrone de la scene
    IEnumerator LoadGame()
    {
        // Waits one frame so the loading screen is drawn before loading starts.
        yield return null;

        AsyncOperation asyn = SceneManager.LoadSceneAsync(1);
        // Holding activation keeps progress at 0.9 until activation is allowed.
        asyn.allowSceneActivation = false;

        //Affichage d'une progress bar
        while (!asyn.isDone)
        {
            // Rescales 0–0.9 to 0–1, so progress 0.45 shows 50 on the slider's 0–100 scale.
            float progress = Mathf.Clamp01(asyn.progress / 0.9f);
            _slider.value = progress * 100;
            if (asyn.progress == 0.9f)
            {
                _enterScene.enabled = true;
                if (Input.anyKey)
                {
                    asyn.allowSceneActivation = true;
                }
            }
            yield return null;
        }
    }
}
