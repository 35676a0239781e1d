/*
 * Sets up the main menu. It makes sure exactly one persistent listener object exists across scene
 * loads, wires the play and settings buttons to scene loads, and starts the music object if it
 * exists and is silent. On every fixed step the gift button's sprite is refreshed from
 * GiftizBinding's state. A click while the first sprite shows opens the popup; otherwise the click
 * goes to the binding. Back shows the exit container.
 */
using UnityEngine;

public class Menu : MScene {
    public GameObject exitContainer;

    public Sprite[] GiftizSprites;
    public MButton GiftizBtn;
    public GameObject GiftizPopup;
    public Object GiftizListener;

    protected override void InitGui() {
        base.InitGui();
            // The name lookup, together with the renaming below, keeps a single copy: on later
            // visits the surviving object is found and nothing is instantiated.
            if(GameObject.Find("GiftizListener") == null)
            {
                GameObject go = (GameObject)Instantiate(GiftizListener);
                go.name = "GiftizListener";
                DontDestroyOnLoad(go);
            }
		getButton("PlayBtn").onClick = delegate {
            PlayClick();
        };

		getButton("SettingsBtn").onClick = delegate {
			SettingClick();
		};
		
        if (GameObject.Find("Music") != null)
		{
			// Checking isPlaying keeps the music from restarting each time the menu is reopened.
			if (!GameObject.Find("Music").GetComponent<MMusic>().audio.isPlaying)
			{
				GameObject.Find("Music").GetComponent<MMusic>().play();
			}
		}

        GiftizBtn.onClick = delegate
        {
            // Sprite 0 stands for both the None and Gift states, so the popup opens in either of
            // them.
            if (GiftizBtn.GetComponent<SpriteRenderer>().sprite ==
                GiftizSprites[0])
            {
                this.ShowGiftizPopup();
            }
            else
            {
                GiftizBinding.buttonClicked();
            }
        };

		if (GameObject.Find("Music") != null) {
			GameObject.Find("Music").transform.position = Camera.main.transform.position;
		}
    }

    void UpdateGiftizBtn()
    {
        this.GiftizBtn.GetComponent<SpriteRenderer>().sprite = 
            this.GetGiftizBtnSprite();
    }

    void ShowGiftizPopup()
    {
        GiftizPopup.SetActive(true);
    }

    /// <summary>
    /// The sprite is re-read from the binding's static state at each fixed step, so state changes
    /// show up without any notification.
    /// </summary>
    void FixedUpdate()
    {
        UpdateGiftizBtn();
    }
    Sprite GetGiftizBtnSprite()
    {
        Sprite sprite = new Sprite();
        // GiftizSprites needs at least three entries: None and Gift use index 0, Loading uses 1,
        // and Notification uses 2. Any other state returns the newly created sprite.
        switch(GiftizBinding.giftizButtonState)
        {
            case GiftizBinding.GiftizButtonState.None:
                sprite = this.GiftizSprites[0];
                break;
            case GiftizBinding.GiftizButtonState.Gift:
                sprite = this.GiftizSprites[0];
                break;
            case GiftizBinding.GiftizButtonState.Loading:
                sprite = this.GiftizSprites[1];
                break;
            case GiftizBinding.GiftizButtonState.Notification:
                sprite = this.GiftizSprites[2];
                break;

        }

        return sprite;

    }
	public void PlayClick() {
		Application.LoadLevel("Levels");
	}

	public void SettingClick() {
		Application.LoadLevel("Settings");
	}

    protected override void OnBackClick()
    {
        base.OnBackClick();

        exitContainer.SetActive(true);
    }
}
