using UnityEngine;

/**
 * @class MScene
 * Основной класс. Нужно от него наследоваться и в инициализации добавить все элементы и т.п.
 */
public class MScene : MonoBehaviour
{
	private Vector2 screenSize;
	public GameObject back;
	
//---VIRTUAL METHODS

/** 
 * виртуальный метод, вызывается при первой итерации в объекте, реализует инициализацию элементов игрового меню
 */
	protected virtual void Start () {
        // Zero size forces OnGUI to see a change on its first call and resize once more.
        screenSize = new Vector2();
        // Base sizing runs before InitGui so created elements can align against the current view
        // area.
        resizeBase();
        InitGui();
        resizeGUI();
    }
	
	/**
	 * виртуальная функция, обрабатывает создание UI
	 */
	 protected virtual void InitGui()
	{
		
	}
/**
 * виртуальная функция, вызывается при изменении размеров окна
 */
	protected virtual void OnResize()
	{
		
	}

/**
 * виртуальная функция, вызывается при каждой итерации
 */
	protected virtual void OnUpdate()
	{

	}

/**
 * виртуальная функция, обрабатывает нажатия клавиши "назад" на устройстве
 */
	protected virtual void OnBackClick()
	{
		
	}	

//---END VIRTUAL METHODS
	

	
	/** 
 * событие вызываемое при прорисовке GUI элементов
 */
    void OnGUI() 
			{
				// Resize is detected by polling in OnGUI, which Unity may call several times per
				// frame.
				if (screenSize.x != Screen.width || screenSize.y != Screen.height)
				resize();
            if (MApplication.instance.hasBanner) {
                // Banner strip is drawn at the screen bottom with height MBanner.height.
                GUI.DrawTexture(new Rect(0, Screen.height - MBanner.height, Screen.width, MBanner.height), MAssets.getTexture("banner/banner"));
            }
	}
	
void Update()
	{
		OnUpdate();
		if (Input.GetKeyDown(KeyCode.Escape)) {
        	OnBackClick();
		}
	}
 
private void resize()
	{
        resizeBase();
        resizeGUI();
        OnResize();
	}
private void resizeBase() 
	{
            
            MApplication.instance.resize();
            screenSize.Set(Screen.width, Screen.height);
	}
private void resizeGUI() 
	{
		// Overlay scenes named Finish or Pause skip repositioning so they do not move components
		// belonging to the scene beneath.
		if (gameObject.name == "Finish" || gameObject.name == "Pause" ) return;
            MUIComponent[] components = FindObjectsOfType<MUIComponent>();
            foreach (MUIComponent component in components) {
				component.OnResize();
			}
		}
	public MButton getButton(string name) {
			// Each getter throws if no object has that name.
			return GameObject.Find(name).GetComponent<MButton>();
		}
	public MLabel getLabel(string name) {
			return GameObject.Find(name).GetComponent<MLabel>();
		}
		
	public MSprite getSprite(string name) {
			return GameObject.Find(name).GetComponent<MSprite>();
		}
	public MSound getSound(string name) {
		return GameObject.Find(name).GetComponent<MSound>();
	}
	public MSlider getSlider(string name) {
		return GameObject.Find(name).GetComponent<MSlider>();
	}
}
