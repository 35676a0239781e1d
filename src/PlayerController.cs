/*
 * Drives a fishing player: touches or keys lower the hook and move the player sideways, and with
 * no input the rope reels back in. The rope is stretched by scaling its Y axis relative to its
 * length at Start, and after each change the hook moves to the rope's bottom edge. While IsFish is
 * set, the rope reels in faster. Once the rope is back near its start length, UiController scores
 * and destroys the catch and a splash effect and sound play. MApplication's world view area bounds
 * all movement.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public UiController Ui;
    public SpriteRenderer Rope;
    public SpriteRenderer Hook;
    private float _startRopeLenght;
    private float _playerWidth;
    public bool IsFish;
    public Object SplashPrefab;
    public MSound SplashSnd;

	void Start () {
        // The start length is both the baseline for the rope scale and the fully reeled-in limit.
        _startRopeLenght = Rope.bounds.size.y;
        _playerWidth = GetComponent<SpriteRenderer>().bounds.size.x;
	}

    
    
    public void MoveHook(float distance)
    {
        if (IsFish)
        {
            // Being within 0.1 units of the start length counts as reeled in.
            if (Rope.bounds.size.y - 0.1f < _startRopeLenght)
            {
                SplashSnd.play();
                GameObject splash = Instantiate(SplashPrefab) as GameObject;
                // Puts the splash and its direct children on layer 16.
                splash.layer = 16;
                for (int i = 0; i < splash.transform.childCount; ++i)
                {
                    splash.transform.GetChild(i).gameObject.layer = 16;
                }
                
                splash.transform.position = new Vector3(Hook.transform.position.x, Hook.bounds.min.y, 1);
                // Reads the caught item from the hook's first child.
                Item fish = Hook.transform.GetChild(0).GetComponent<Item>();
                Ui.GetPoints(fish.Points);

                Ui.DestroyItem(fish);
                IsFish = false;
            }
        }
        // Stops reeling in at the start length while still allowing lowering.
        if ((Rope.bounds.size.y <= _startRopeLenght) && distance < 0)
        {
            return;
        }
        // Stops lowering once the rope bottom, less the hook height and a 0.5-unit margin, would
        // pass below the view.
        if ((Rope.bounds.min.y - Hook.bounds.size.y - 0.5f < MApplication.instance.worldViewArea.yMin) && distance > 0)
        {
            return;
        }
        // The new scale is the target length over the start length; a 2-unit rope with a start
        // length of 1, lowered by 0.03, scales to 2.03.
        float scaleY = ((Rope.bounds.size.y + distance) / _startRopeLenght);
        Rope.transform.localScale = new Vector3(1, scaleY, 1);
        // Moves the hook to the rope's new bottom edge.
        Hook.transform.position = new Vector3(Hook.transform.position.x, Rope.bounds.min.y, Hook.transform.position.z);
    }

    public void MovePlayer(float distance)
    {
        float x = transform.position.x;
        // Lets the player overhang the edge by a quarter of its width before blocking, while
        // moving back toward the view stays allowed.
        if ((x -_playerWidth / 2 + _playerWidth / 4 < MApplication.instance.worldViewArea.xMin) && distance < 0)
        {
            return;
        }
        if ((x + _playerWidth / 2 - _playerWidth / 4 > MApplication.instance.worldViewArea.xMax) && distance > 0)
        {
            return;
        }
        transform.position = new Vector3( x+ distance, transform.position.y, transform.position.z);
    }
    void Update () {
        if (IsFish)
        {
            // While a fish is hooked, input is ignored and the rope reels in at double the idle
            // rate.
            MoveHook(-0.06f);
            return;
        }
        else
            if (Input.touchCount == 0)
            {
                MoveHook(-0.03f);
            }
            else
            {
                foreach (var touch in Input.touches)
                {
                    Vector3 clickPosition = Camera.main.ScreenToWorldPoint(touch.position);
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        // Each held touch lowers the hook and moves the player toward the touch
                        // when it is more than 0.1 units to either side, so several touches apply
                        // these steps once each.
                        MoveHook(0.03f);
                        if (clickPosition.x > Hook.transform.position.x + 0.1f)
                        {
                            MovePlayer(0.03f);
                        }
                        else
                        {
                            if (clickPosition.x < Hook.transform.position.x - 0.1f)
                            {
                                MovePlayer(-0.03f);
                            }
                        }
                    }
                }
            }

        // In addition to touch input, A lowers and S raises the hook, and F and G move the player
        // left and right, in small steps.
        if (Input.GetKey(KeyCode.A))
        {
            MoveHook(0.01f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            MoveHook(-0.01f);
        }
        if (Input.GetKey(KeyCode.F))
        {
            MovePlayer(-0.01f);
        }
        if (Input.GetKey(KeyCode.G))
        {
            MovePlayer(0.01f);
        }

        
	}
}
