/*
 * Reveals hidden picture pieces when the player clicks an opaque pixel of one of them. On each
 * left click the mouse position is converted to pixel coordinates of the Decor image. Each
 * still-pending object's sprite is then tested at that pixel. The first hit is shown, tinted,
 * marked with a Stars instance, reported to Tableau and removed from the list, so each object can
 * be found once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatDetector : MonoBehaviour
{
    #region VARIABLES JEU STARS
    [SerializeField]
    private ButtonsZoom zoom;
    #endregion  
    #region ENCORE VARIABLES

    [SerializeField]
    private GameObject Stars;

    [SerializeField]
    private StateTableau Tableau;

    [SerializeField]
    public List<GameObject> objectToActivate;

    [SerializeField]
    private Image Decor;

    #endregion

    void OnEnable()
    {
        // Vérifier que chaque objet a une Image
        foreach (GameObject go in objectToActivate)
        {
            if (go.GetComponent<Image>() == null)
            {
                Debug.LogWarning("Le GameObject " + go.name + " n'a pas d'Image !");
            }
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CheckAllImages();
        }
    }


    /// <summary>
    /// The break after Remove limits a click to one find and stops the foreach from continuing over
    /// the list it just changed.
    /// </summary>
    void CheckAllImages()
    {
        foreach (GameObject go in objectToActivate)
        {
            Image img = go.GetComponent<Image>();
            Vector2 truepos = GetMouseTruePos();
            if (IsPixelOpaque(img, truepos))
            {
                go.SetActive(true);
                if(go.GetComponent<PlaySound>().isSpecial == false)
                {
                    go.GetComponent<Image>().color = Color.white;

                }
                else
                {
                    go.GetComponent<Image>().color = go.GetComponent<PlaySound>().SpecialColor;
                }

                Debug.Log("Yippie ! Pixel opaque sur " + go.GetComponent<Image>().name);
                Instantiate(Stars, Input.mousePosition, new Quaternion(0, 0, 0, 0));
                Tableau.OnBoutonClick(go);
                objectToActivate.Remove(go);
                break;
            }
           
        }
    }

    /// <summary>
    /// The local point is measured from the pivot, so adding width and height times the pivot
    /// measures it from the bottom-left corner instead. Example: a 200x100 rect with pivot (0.5,
    /// 0.5) maps local (-100, -50) to (0, 0). A null camera is what a screen-space overlay canvas
    /// expects.
    /// </summary>
    Vector2 GetMouseTruePos()
    {
        Vector2 MouseLocal;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Decor.rectTransform, Input.mousePosition, null, out MouseLocal);

        Rect rect = Decor.rectTransform.rect;
        Vector2 TruePos = new Vector2(
            MouseLocal.x + rect.width * Decor.rectTransform.pivot.x,
            MouseLocal.y + rect.height * Decor.rectTransform.pivot.y
        );
        Debug.Log("MouseLocal: "+ MouseLocal.ToString() + "\nTruePos: "+ TruePos.ToString());
        return TruePos;
    }
    /// <summary>
    /// The Decor-based coordinates are read directly as texture pixel coordinates, and any alpha
    /// above 0.01 counts as a hit.
    /// </summary>
    bool IsPixelOpaque(Image img, Vector2 screenPos)
    {
        int x = Mathf.RoundToInt(screenPos.x);
        int y = Mathf.RoundToInt(screenPos.y);

        Color pixelColor = img.sprite.texture.GetPixel(x, y);

        return pixelColor.a > 0.01f;
    }

}
