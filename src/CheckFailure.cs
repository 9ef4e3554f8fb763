/*
 * Tests whether the piece formed by the child markers fits anywhere on LM's grid.
 * AtLeastHaveOneLand moves this object onto each grid cell in turn, and AllHaveLand raycasts from
 * every child to look for free land there. Reading the property moves and destroys this object.
 */
using UnityEngine;

public class CheckFailure : MonoBehaviour {

    public Transform[] children;



    private bool AllHaveLand
    {
        get {
            foreach (Transform a in children)
            {
                // Rays follow each child's own right axis in world space, so rotating the piece
                // turns its rays; each ray reaches 20 units at most.
                var direction = a.transform.TransformDirection(Vector3.right);
                var hit = Physics2D.Raycast(a.position, direction, 20);
                // A hit on a collider that is not a grid cell, or on a free cell, lets this child
                // pass.
                if (hit)
                {
                    for (int i = 0; i < LM.container.GetLength(0); i++)
                    {
                        for (int j = 0; j < LM.container.GetLength(1); j++)
                        {
                            if (hit.collider.gameObject == LM.container[i, j])
                            {
                                if (LM.IsOccupied[i, j])
                                {
                                    return false;
                                }
                            }
                        }
                    }    
                }
                else
                {
                    return false;
                }
            }
            // Also true when children is empty.
            return true;
        }
    }

    public bool AtLeastHaveOneLand
    {
        get {
            for (int i = 0; i < LM.container.GetLength(0); i++)
            {
                for (int j = 0; j < LM.container.GetLength(1); j++)
                {
                    if (LM.container[i, j] == null)
                    {
                        // A null cell ends only this row's scan; the outer loop continues with the
                        // next row.
                        break;
                    }
                    transform.position = LM.container[i, j].transform.position;
                    if (AllHaveLand)
                    {
                        // The object is destroyed on both outcomes, found or not.
                        Destroy(gameObject);
                        return true;
                    }
                }
            }
            Destroy(gameObject);
            return false;
        }
            
    }

	// Update is called once per frame
	void Update () {
        	
	}

    public LandManager LM;
}
