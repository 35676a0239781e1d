/*
 * Popup showing a new element. init only runs InitGui, which puts the back, text, name and element
 * renderers on the "popup" sorting layer with both labels one order above the back. It then scales
 * the back to fit within half the view and places the popup at a fixed position.
 */
using UnityEngine;
using DG.Tweening;

public class NewElementPopup : MPopup {

    public MUIComponent textLabel;
    public MSprite element;
    public MLabel elementName;

    //класс отображает информацию о новом элементе

    //инициализация объектов
    public void init()
    {
        InitGui();
    }

    protected override void InitGui() {
        base.InitGui();

        //настраиваем расположение слоёв
        back.renderer.sortingLayerName = "popup";

        textLabel.renderer.sortingLayerName = back.renderer.sortingLayerName;
        textLabel.renderer.sortingOrder = back.renderer.sortingOrder + 1;

        elementName.renderer.sortingLayerName = "popup";
        elementName.renderer.sortingOrder = back.renderer.sortingOrder + 1;

        element.renderer.sortingLayerName = "popup";

        //растягиваем подложку
        MSprite backSprite = back.GetComponent<MSprite>();
        // The scale is reset to 1 first, so width and height are measured at unit scale and the
        // new scale does not compound on an earlier one.
        backSprite.scaleY = backSprite.scaleX = 1;

        // For example, a 10 by 6 view and a 4 by 2 back give min(2.5, 3) * 0.5 = 1.25, which makes
        // the back 5 by 2.5.
        float scale = Mathf.Min(
            MApplication.instance.worldViewArea.width / backSprite.width,
            MApplication.instance.worldViewArea.height / backSprite.height)
            * 0.5f;

        backSprite.scaleY = backSprite.scaleX = scale;

        //перемещаем в центр
        Vector3 pos = transform.position;
        pos.x = 0.2f;
        pos.y = 0.5f;
        transform.position = pos;

        backSprite.alpha = 1;
    }
}
