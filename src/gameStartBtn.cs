/*
 * Runs the title menu and the switch into play. Each frame, Update fades the menu in or out
 * depending on isGaming. Fading in is staged: the background alpha rises first, then the title's.
 * Only when both are full does the menu accept a click and start pulsing the info text. A left
 * mouse button release then sets isGaming, shows the score and gameplay objects and restarts
 * through the camera control. After that the menu fades out until gameStartUI is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameStartBtn : MonoBehaviour {
    public GameObject gameStartUI;
    public GameObject Bg;
    public GameObject Titles;
    public GameObject InfoWord;
    public GameObject gameStuff;
    public GameObject Score_bg;
    public bool isGaming;
    public CamerControl cameraConrol;
    /// <summary>
    /// Direction of the info text pulse: true means its alpha is rising.
    /// </summary>
    public bool isShow;
    /// <summary>
    /// Set once the background and title are fully opaque. It stays set and gates both ways of
    /// starting.
    /// </summary>
    private bool isPressble;

    // Use this for initialization
    void Start () {
        isGaming = false;
        isShow = false;
        isPressble = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (!isGaming)
        {
            ShowMenuLayer();
        }
        if (isGaming)
        {
            HideMenuLayer();
        }
        // This check runs after ShowMenuLayer in the same frame, so a release on the very frame
        // the menu becomes ready already counts.
        if(!isGaming && isPressble && Input.GetMouseButtonUp(0))
        {
            isGaming = true;
            Score_bg.SetActive(true);
            gameStuff.SetActive(true);
            cameraConrol.RestartTheGame();
        }
    }
    /// <summary>
    /// Uses the same gate as the click in Update, but this path only activates gameStuff. It does
    /// not show Score_bg or call RestartTheGame.
    /// </summary>
    public void StartTheGame()
    {
       if(!isGaming && isPressble)
        {
            isGaming = true;
            gameStuff.SetActive(true);
        }
    }
    private void ShowMenuLayer()
    {
        if(Bg.GetComponent<RawImage>().color.a<1)
        {
            // At 0.8 per second the background takes 1.25 seconds to go from alpha 0 to 1. The
            // last step can overshoot 1, which still ends this stage.
            Bg.GetComponent<RawImage>().color = new Color(Bg.GetComponent<RawImage>().color.r, Bg.GetComponent<RawImage>().color.g, Bg.GetComponent<RawImage>().color.b, 
                Bg.GetComponent<RawImage>().color.a+0.8f*Time.deltaTime);
        }
        else
        {
            if(Titles.GetComponent<Image>().color.a<1)
            {
                // The title rises at 0.5 per second, so it takes two seconds from alpha 0.
                Titles.GetComponent<Image>().color = new Color(Titles.GetComponent<Image>().color.r, Titles.GetComponent<Image>().color.g, Titles.GetComponent<Image>().color.b, Titles.GetComponent<Image>().color.a + 0.5f * Time.deltaTime);
            }
            else
            {
                isPressble = true;
                if (isShow)
                {
                    InfoWord.GetComponent<Image>().color = new Color(InfoWord.GetComponent<Image>().color.r, InfoWord.GetComponent<Image>().color.g, InfoWord.GetComponent<Image>().color.b, InfoWord.GetComponent<Image>().color.a + 1f * Time.deltaTime);
                    if(InfoWord.GetComponent<Image>().color.a>=1)
                    {
                        isShow = false;
                    }
                }
                else
                {
                    InfoWord.GetComponent<Image>().color = new Color(InfoWord.GetComponent<Image>().color.r, InfoWord.GetComponent<Image>().color.g, InfoWord.GetComponent<Image>().color.b, InfoWord.GetComponent<Image>().color.a - 1f * Time.deltaTime);
                    if (InfoWord.GetComponent<Image>().color.a <= 0)
                    {
                        isShow = true;
                    }
                }
            }
        }
    }
    private void HideMenuLayer()
    {
        if(Bg.GetComponent<RawImage>().color.a>0)
        {
            Bg.GetComponent<RawImage>().color = new Color(Bg.GetComponent<RawImage>().color.r, Bg.GetComponent<RawImage>().color.g, Bg.GetComponent<RawImage>().color.b, Bg.GetComponent<RawImage>().color.a - 1f * Time.deltaTime);
        }
        if(Titles.GetComponent<Image>().color.a>0)
        {
            Titles.GetComponent<Image>().color = new Color(Titles.GetComponent<Image>().color.r, Titles.GetComponent<Image>().color.g, Titles.GetComponent<Image>().color.b, Titles.GetComponent<Image>().color.a - 1f * Time.deltaTime);
        }
        if(InfoWord.GetComponent<Image>().color.a>0)
        {
            InfoWord.GetComponent<Image>().color = new Color(InfoWord.GetComponent<Image>().color.r, InfoWord.GetComponent<Image>().color.g, InfoWord.GetComponent<Image>().color.b, InfoWord.GetComponent<Image>().color.a - 1f * Time.deltaTime);
        }         
        // The menu root is deactivated once the background alone reaches 0.
        if(Bg.GetComponent<RawImage>().color.a<=0)
        {
            gameStartUI.SetActive(false);
        }
    }

}
