/*
 * Drives one draggable piece on a UI grid. Trigger callbacks record which grid cells the piece's
 * child blocks overlap, and the Land and IsAllHaveLand properties decide whether every block sits
 * over a distinct free cell. Update acts on pointer flags once per frame, highlighting matching
 * cells while dragging. On release the piece either places itself, marking cells occupied in the
 * LandManager grids and in PlayerPrefs and then destroying itself, or tweens back to
 * OriginalPosition. A child block's Index is only current after its Land has been read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LandSearcher : MonoBehaviour
{
    /// <summary>
    /// Colliders reported by OnTriggerEnter2D and not yet removed by OnTriggerExit2D; these are the
    /// candidates Land chooses from.
    /// </summary>
    List<GameObject> collector;
    public LandManager lm;
    public Controller controller;
    public GameObject[] children;
    public Vector3 OriginalPosition;
    /// <summary>
    /// True for a single-block piece, so children and CurrentObjects hold one entry instead of
    /// four.
    /// </summary>
    public bool IsOne;
    bool PointerDownFlag;
    bool PointerUpFlag;
    bool PointerDragFlag;
    /// <summary>
    /// Grid position (first and second index of lm.container) of the cell last returned by Land; it
    /// keeps its previous value when the nearest object is occupied or is not in the grid.
    /// </summary>
    public Vector2 Index;
    public bool Boss;

    /// <summary>
    /// Returns the nearest overlapping object if it is a free grid cell, or null if nothing
    /// overlaps or that cell is occupied, and records the cell's grid position in Index as a side
    /// effect.
    /// </summary>
    public GameObject Land
    {
        get
        {
            List<float> temp = new List<float>();
            if (collector.Count == 0)
            {
                return null;
            }
            foreach (var obj in collector)
            {
                temp.Add(Vector3.Magnitude(this.transform.position - obj.transform.position));
            }
            GameObject go = null;
            float min = temp[0];
            for (int i = 0; i < temp.Count; i++)
            {
                // With >=, a tie goes to the later entry: distances [5, 3, 3] set min to 5, then
                // 3, and finally pick index 2.
                if (min >= temp[i])
                {
                    min = temp[i];
                    go = collector[i];
                }
            }
            // Locates the chosen object in the grid; an object not found in lm.container is
            // returned unchanged and Index is left as it was.
            for (int i = 0; i < lm.container.GetLength(0); i++)
            {
                bool flag = false;
                for (int j = 0; j < lm.container.GetLength(1); j++)
                {
                    if (lm.container[i, j] == go)
                    {
                        flag = true;
                        if (lm.IsOccupied[i, j])
                        {
                            go = null;
                        }
                        else
                        {
                            Index = new Vector2(i, j);
                        }
                        break;
                    }
                }
                // Ends the outer loop as well once the cell has been found.
                if (flag)
                {
                    break;
                }
            }
            return go;
        }
    }

    /// <summary>
    /// True when every child block has a free cell under it and no two blocks share a cell; a
    /// single-block piece only needs its first child covered. Reading it refreshes each child's
    /// Index through Land.
    /// </summary>
    public bool IsAllHaveLand
    {
        get
        {
            int index = 0;
            // Sized for the four blocks of a multi-block piece.
            GameObject[] tempObjects = new GameObject[4];
            if (IsOne == false)
            {
                foreach (var go in children)
                {
                    var ls = go.GetComponent<LandSearcher>();
                    if (ls.Land == null)
                    {
                        return false;
                    }
                    tempObjects[index] = ls.Land;
                    index++;
                }
                // Counts how often each chosen cell occurs; any count above one means two blocks
                // would land on the same cell.
                foreach (var obj in tempObjects)
                {
                    index = 0;
                    for (int i = 0; i < tempObjects.Length; i++)
                    {
                        if (tempObjects[i] == obj)
                        {
                            index++;
                        }
                    }
                    if (index > 1)
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (children[0].GetComponent<LandSearcher>().Land == null)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public GameObject[] CurrentObjects;
    public GameObject Btn;
    public Sprite originalSprite;
    public GameObject CheckPrefab;
    public AudioSource a_s;
    /// <summary>
    /// Sizes children and CurrentObjects according to IsOne. Only a Boss piece fills children from
    /// its first transform children and schedules invoker after 0.2 seconds.
    /// </summary>
    void Awake()
    {
        Index = new Vector2(0, 0);
        a_s = Camera.main.GetComponent<AudioSource>();
        collector = new List<GameObject>();
        // Requires a GameObject named Canvas that carries LandManager, with Controller on the same
        // object.
        lm = GameObject.Find("Canvas").GetComponent<LandManager>();
        controller = lm.GetComponent<Controller>();
        if (IsOne == false)
        {
            children = new GameObject[4];
            CurrentObjects = new GameObject[4];
        }
        else
        {
            children = new GameObject[1];
            CurrentObjects = new GameObject[1];
        }
        if (Boss)
        {
            for (int i = 0; i < children.Length; i++)
            {
                children[i] = this.transform.GetChild(i).gameObject;
            }
            Invoke("invoker", 0.2f);
        }
    }
    /// <summary>
    /// Handles at most one pointer flag per frame, checked in the order down, drag, up, and clears
    /// the flag it handled.
    /// </summary>
    void Update()
    {
        if (PointerDownFlag == true)
        {
            // Follows the mouse, raised along the y axis by controller.OffSet.
            this.transform.position = Input.mousePosition + Vector3.up * controller.OffSet;
            iTween.Stop(gameObject);
            iTween.ScaleTo(gameObject, new Vector3(1.5f, 1.5f, 1), 0.3f);
            foreach (var go in children)
            {
                iTween.Stop(go);
                go.GetComponent<Image>().sprite = controller.DragSprite;
                iTween.ScaleTo(go, new Vector3(0.4f, 0.4f, 1), 0.3f);
            }
            PointerDownFlag = false;
        }
        else if (PointerDragFlag == true)
        {
            this.transform.position = Input.mousePosition + Vector3.up * controller.OffSet;
            // Clears the previous frame's highlight before computing a new one, so that only the
            // cells currently under the piece stay marked.
            foreach (var go in CurrentObjects)
            {
                if (go != null)
                {
                    var temp = go.GetComponent<Image>();
                    temp.sprite = originalSprite;
                    temp.color = new Color(1, 1, 1, 1);
                }
            }
            if (IsOne == false)
            {
                CurrentObjects = new GameObject[4];
            }
            else
            {
                CurrentObjects = new GameObject[1];
            }
            // IsAllHaveLand runs Land on each child, which updates the child Index values read
            // just below.
            if (IsAllHaveLand)
            {
                int i = 0;
                foreach (var go in children)
                {
                    var temp = go.GetComponent<LandSearcher>();
                    var att = lm.container[(int)temp.Index.x, (int)temp.Index.y].GetComponent<Image>();
                    att.sprite = controller.LandDownSprite;
                    // Half alpha marks the cells as a preview of where the piece would land.
                    att.color = new Color(1, 1, 1, 0.5f);
                    CurrentObjects[i++] = lm.container[(int)temp.Index.x, (int)temp.Index.y];
                }
            }
            PointerDragFlag = false;
        }
        else if (PointerUpFlag == true)
        {
            foreach (var go in CurrentObjects)
            {
                if (go != null)
                {
                    var temp = go.GetComponent<Image>();
                    temp.sprite = originalSprite;
                    temp.color = new Color(1, 1, 1, 1);
                }
            }
            iTween.Stop(gameObject);
            iTween.ScaleTo(gameObject, new Vector3(1, 1f, 1), 0.3f);
            foreach (var go in children)
            {
                iTween.Stop(go);
                go.GetComponent<Image>().sprite = controller.LandDownSprite;
                iTween.ScaleTo(go, new Vector3(0.5f, 0.5f, 1), 0.3f);
            }
            // The piece is placed only if every block is over a distinct free cell; otherwise it
            // tweens back to OriginalPosition.
            if (IsAllHaveLand)
            {
                Controller.IsLandDownSuccessfully = true;
                // The placement sound plays only when the IsSoundOff preference is 0.
                if (PlayerPrefs.GetInt("IsSoundOff") == 0)
                {
                    a_s.clip = controller.AC[4];
                    a_s.Play();
                }
                foreach (var go in children)
                {
                    var temp = go.GetComponent<LandSearcher>();
                    var att = temp.Land.GetComponent<Image>();
                    att.sprite = controller.LandDownSprite;
                    att.color = new Color(1, 1, 1, 1);
                    lm.IsOccupied[(int)temp.Index.x, (int)temp.Index.y] = true;
                    // Each key joins the name with both indices, so cell (3, 5) is stored as
                    // IsOccupied35.
                    PlayerPrefs.SetInt("IsOccupied" + (int)temp.Index.x + (int)temp.Index.y, 1);
                    // Mirrors the occupation into the 9 by 9 left and right grids wherever they
                    // hold the same cell object.
                    for (int i = 0; i < 9; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {
                            if (lm.container[(int)temp.Index.x, (int)temp.Index.y] == lm.container_left[i, j])
                            {
                                lm.IsOccupied_left[i, j] = true;
                                PlayerPrefs.SetInt("IsOccupied_left" + i + j, 1);
                            }
                            if (lm.container[(int)temp.Index.x, (int)temp.Index.y] == lm.container_right[i, j])
                            {
                                lm.IsOccupied_right[i, j] = true;
                                PlayerPrefs.SetInt("IsOccupied_right" + i + j, 1);
                            }
                        }
                    }
                }
                Destroy(gameObject);
            }
            else
            {
                if (IsOne == false)
                {
                    CurrentObjects = new GameObject[4];
                }
                else
                {
                    CurrentObjects = new GameObject[1];
                }
                iTween.MoveTo(gameObject, OriginalPosition, 0.3f);
            }
            PointerUpFlag = false;
        }
    }

    /// <summary>
    /// Each collider that enters becomes a candidate for Land.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        collector.Add(col.gameObject);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        collector.Remove(col.gameObject);
    }

    /// <summary>
    /// The pointer handlers only set flags for Update to act on; pressing also plays clip 3 unless
    /// sound is off.
    /// </summary>
    public void OnPointerDown()
    {
        if (PlayerPrefs.GetInt("IsSoundOff") == 0)
        {
            a_s.clip = controller.AC[3];
            a_s.Play();
        }
        PointerDownFlag = true;
    }

    public void OnPointerUp()
    {
        PointerUpFlag = true;
    }

    public void OnPointerDrag()
    {
        PointerDragFlag = true;
    }
    void invoker()
    {
        // Applies the negated Euler angles of this object's world rotation to Btn's local
        // rotation.
        Vector3 V = this.transform.rotation.eulerAngles;
        Btn.transform.localRotation = Quaternion.Euler(-V);
    }
}
