/*
 * Drives the map-selection camera. One second after start it zooms from 0.6 to 1.2 and moves to
 * the map section matching the player's progress. When the zoom finishes, it enables the buttons
 * and dragging and runs the current tutorial step. After that, Update pans the camera by dragging
 * on empty space, clamped to fixed bounds. Choosing a stage opens the battle popup under posMiddle
 * and marks the game as a normal stage 0.
 */
using UnityEngine;

using DG.Tweening;

public class CameraSelectMapController : MonoBehaviour
{
    /// <summary>
    /// These bounds clamp the camera position while dragging.
    /// </summary>
    float minX = -5.2f, maxX = 5.2f;
    float minY = -3.5f, maxY = 3.5f;
    float _size = 0.6f;

    /// <summary>
    /// Setting Size pushes the value to the tk2dCamera zoom, so tweening this property zooms the
    /// camera.
    /// </summary>
    public float Size
    {
        get { return _size; }
        set
        {
            _size = value;
            GetComponent<tk2dCamera>().ZoomFactor = _size;
        }
    }
    private Vector3 Origin;
    private Vector3 Diference;

    private bool Move;
    private bool isDrag;

    private int idMap;
    public GameObject[] AllBtn;
    public GameObject box;

    private GameObject tu;
    public GameObject btnVIP;
    public Transform[] allMap;
    public Transform Stage1;

    public Transform posMiddle;
    public MenuShopController MenuShop;
    void Start()
    {
        // Ten stages per map: key_stage 25 gives map 2, and 60 or more is capped at 5, so allMap
        // needs six entries.
        if (GameManager.key_stage >= 60)
            idMap = 5;
        else
            idMap = GameManager.key_stage / 10;
        Invoke("CameraMove", 1f);
    }

    void CameraMove()
    {
        // Zoom and move both last one second, but only the zoom calls Finish.
        DOTween.To(() => Size, x => Size = x, 1.2f, 1f).SetEase(Ease.OutBack).OnComplete(Finish);
        transform.DOMove(new Vector3(allMap[idMap].position.x, allMap[idMap].position.y, -10), 1f).SetEase(Ease.OutBack);
    }

    void Finish()
    {
        // Dragging stays off until the intro tween is done.
        isDrag = true;
        box.SetActive(false);
        for (int i = 0; i < AllBtn.Length; i++)
            AllBtn[i].SetActive(true);
        if (!GameManager.isVip)
            btnVIP.SetActive(true);
        else
            btnVIP.SetActive(false);
        // Tutorial step 0 spawns a pointer over Stage1, steps 1–3 run Tutorial2, 4 runs Tutorial3,
        // 5 runs Tutorial4, and other steps do nothing.
        if(GameManager.Tutorial == 0)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = posMiddle;
            tu.transform.position = new Vector3(Stage1.position.x, Stage1.position.y, -5f);
            tu.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            tu.GetComponent<TutorialController>().CameraSelectMap = gameObject;
        }
        else if(GameManager.Tutorial == 1)
        {
            MenuShop.Tutorial2();
        }
        else if (GameManager.Tutorial == 2)
        {
            MenuShop.Tutorial2();
        }
        else if(GameManager.Tutorial == 3)
        {
            MenuShop.Tutorial2();
        }

        else if (GameManager.Tutorial == 4)
        {
            MenuShop.Tutorial3();
        }
        else if (GameManager.Tutorial == 5)
        {
            MenuShop.Tutorial4();
        }
    }


    void Update()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            // Panning happens only when the ray hits no collider, so presses on buttons do not
            // move the camera.
            if (!Physics.Raycast(ray, out hit) && isDrag)
            {
                Diference = (Camera.main.ScreenToWorldPoint(Input.mousePosition)) - Camera.main.transform.position;
                if (Move == false)
                {
                    Move = true;
                    // Origin is captured on the first dragging frame. Because Difference is
                    // measured from the current camera position, Origin minus Difference keeps the
                    // grabbed point under the finger: if the pointer's world x goes from 2 to 3
                    // with the camera at 0, the camera moves to -1.
                    Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
            else
            {
                Move = false;
            }
        }
        else
        {
            Move = false;
        }
        if (Move)
        {
            // z stays at -10 so the camera keeps its depth while panning.
            Camera.main.transform.position = new Vector3(Mathf.Clamp(Origin.x - Diference.x, minX, maxX), Mathf.Clamp(Origin.y - Diference.y, minY, maxY), -10);
        }
    }

    public void OnclickStage()
    {
        AudioController.Instance.SoundBtnAll();
        // The tutorial pointer is removed once a stage is chosen.
        if (tu != null)
            Destroy(tu);
        GameObject propLoad = Instantiate(Resources.Load("Menu/Battle")) as GameObject;
        propLoad.transform.parent = posMiddle;
        propLoad.transform.localPosition = Vector3.zero;
        GameManager.isEndless = false;
        // The popup's Start runs after this method returns, so it already sees a normal stage 0
        // when it builds the bonus text.
        GameManager.stage = 0;
    }

    void OnclickVIP()
    {
        GameObject propLoad = Instantiate(Resources.Load("Menu/VIP")) as GameObject;
        propLoad.transform.parent = posMiddle;
        propLoad.transform.localPosition = Vector3.zero;
        // The VIP popup receives this camera object.
        propLoad.GetComponent<VIPController>().cameraSelectMapCon = gameObject;
    }

    /// <summary>
    /// Hides the VIP button; called from outside.
    /// </summary>
    public void HiddenBtnVIP()
    {
        btnVIP.SetActive(false);
    }
}
