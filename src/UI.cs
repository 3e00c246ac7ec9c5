/*
 * Routes the screen's buttons to Game and Hero and switches between four panels. Awake hooks each
 * button to its handler, and Show activates only the panel passed and hides the other three. Init
 * goes back to the title and shows the coin count. AskContinue goes straight to GiveUp when
 * Game.game.continued is already set; otherwise it sets the flag and shows the continue panel, so
 * a second death goes to GiveUp until the flag is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public static UI ui;

    public Text scoreText, bestText, waterText, hudText, coinText, helpText1, helpText2, helpText3, helpText5, helpText6;

    public GameObject titlePanel, gamePanel, continuePanel, pausePanel;

    public Button playButton, tapButton, pauseButton, resumeButton, continueButton, giveUpButton;

    void Awake()
    {
        ui = this;
        playButton.onClick.AddListener(Play);
        tapButton.onClick.AddListener(Tap);
        pauseButton.onClick.AddListener(Pause);
        resumeButton.onClick.AddListener(Resume);
        continueButton.onClick.AddListener(Continue);
        giveUpButton.onClick.AddListener(GiveUp);
    }

    public void Init()
    {
        Show(titlePanel);
        // For example, 12 coins show as "12 c".
        coinText.text = new System.Text.StringBuilder().Append(User.user.coin).Append(" c").ToString();
        // Only alpha drops to 0, so the HUD text stays invisible, and Print skips it, until its
        // alpha is raised.
        hudText.color = new Color(hudText.color.r, hudText.color.g, hudText.color.b, 0f);
    }

    void Show(GameObject panel)
    {
        titlePanel.SetActive(panel == titlePanel);
        gamePanel.SetActive(panel == gamePanel);
        continuePanel.SetActive(panel == continuePanel);
        pausePanel.SetActive(panel == pausePanel);
    }

    void Play()
    {
        Show(gamePanel);
        Game.game.Init();
    }

    void Tap()
    {
        // Taps reach the hero only while a game is running.
        if (Game.game.gaming)
        {
            Hero.hero.Tap();
        }
    }

    void Pause()
    {
        Show(pausePanel);
        Game.game.Pause();
    }

    void Resume()
    {
        Show(gamePanel);
        Game.game.Unpause();
    }

    public void AskContinue()
    {
        if (Game.game.continued)
        {
            GiveUp();
            return;
        }
        Game.game.continued = true;
        Show(continuePanel);
    }

    void Continue()
    {
        Show(gamePanel);
        Game.game.Continue();
    }

    void GiveUp()
    {
        Game.game.GameOver();
        Init();
    }
}
