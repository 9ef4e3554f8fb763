/*
 * Maps a board of 2D-collider tiles into three 9×9 grids at Awake by raycasting from tile to tile.
 * Each grid (container, container_left, container_right) follows one line direction and is paired
 * with an IsOccupied array of the same shape. IsSomeRowOrColFilled scans every row of all three
 * grids. For each fully occupied row it appends the tiles to lst and the grid's index to numbers.
 */
using UnityEngine;
using System.Collections.Generic;

   public class LandManager : MonoBehaviour
   {
   /// <summary>
   /// Steps CurrentObject to the next tile along NextColDirction. At a row's end it moves Root, and
   /// CurrentObject with it, along NextRowDirction to the next row's first tile, yet still returns
   /// null, which is how initializer knows the row ended. The starting tile's collider is switched
   /// off around each cast so the ray does not hit the tile it starts inside.
   /// </summary>
   private GameObject NextObject
	   {
	   get 
	   {
		   GameObject res = null;
		   CurrentObject.GetComponent<Collider2D>().enabled = false;
           hit= Physics2D.Raycast(CurrentObject.transform.position, NextColDirction);
		   CurrentObject.GetComponent<Collider2D>().enabled = true;
	   if(hit)
		   {
		   res = hit.collider.gameObject;
		   CurrentObject = hit.collider.gameObject;
		   }
	   else
		   {
		   Root.GetComponent<Collider2D>().enabled = false;
           hit = Physics2D.Raycast(Root.transform.position, NextRowDirction);
		   Root.GetComponent<Collider2D>().enabled = true;
	   if(hit)
		   {
		   CurrentObject = hit.collider.gameObject;
		   Root = hit.collider.gameObject;
		   }
		   }
	   return res;
	   }
	   }

	   public GameObject[,] container;
	   public GameObject[,] container_left;
	   public GameObject[,] container_right;
	   public GameObject[,] _container;
	   public bool[,] IsOccupied;
	   public bool[,] IsOccupied_left;
	   public bool[,] IsOccupied_right;
	   private GameObject Root;
	   public GameObject root;
	   public GameObject rightRoot;
   	   private GameObject CurrentObject;
	   private RaycastHit2D hit;
	   private Vector3 NextColDirction;
	   private Vector3 NextRowDirction;
	   public List<GameObject[]> lst;
	   public List<int> numbers;

    void Awake()
       {
       Root = root;
       lst = new List<GameObject[]>();
       numbers = new List<int>();
       container = new GameObject[9,9];
       container_left = new GameObject[9,9];
       container_right = new GameObject[9,9];
       IsOccupied = new bool[9,9];
       IsOccupied_left = new bool[9,9];
       IsOccupied_right = new bool[9,9];
       _container = container;
       NextColDirction = new Vector3(1,0,0);
       NextRowDirction = new Vector3(-1,-1,0);
       CurrentObject = Root;
       container[0,0] = CurrentObject;
       container_left[0,0] = Root;
       container_right[0,0] = rightRoot;
       for(int i=0; i<3; i++)
           {
           initializer(i);
           }
	   }

   	
   /// <summary>
   /// Fills one grid row by row from Root. Each cell stores CurrentObject before stepping, so a
   /// row's last tile is kept before the null ends it, and unused cells stay null, which
   /// IsSomeRowOrColFilled reads as the row's end. At row 4 the row step changes so later rows
   /// start on the other side. Afterwards it points _container, both directions and Root at the
   /// next grid.
   /// </summary>
   void initializer(int _j)
		{
       for(int i=0;i<9;i++)
           {
           if(i==4)
               {
				   if(_j == 0)
				   {
				   NextRowDirction = new Vector3(1,-1,0);
				   }
				   else if(_j ==1)
				   {
                   NextRowDirction = new Vector3(1, -1, 0);
				   }
				   else if(_j ==2)
				   {
				   NextRowDirction = new Vector3(-1,-1,0);
				   }
               }
           for(int j=0;j<9;j++)
              {
              _container[i,j] = CurrentObject;
              GameObject temp = NextObject;
              if(temp == null)
                  {
                  break;
                  }
              }
           }
		
		if(_j == 0)
		   {
		   _container = container_left;
		   NextRowDirction = new Vector3(1,0,0);
		   NextColDirction = new Vector3(-1,-1,0);
		   Root = root;
		   CurrentObject = Root;
		   }
		else if(_j==1)
		   {
		   _container = container_right;
		   NextRowDirction = new Vector3(-1,0,0);
		   NextColDirction = new Vector3(1,-1,0);
		   Root = rightRoot;
		   CurrentObject = Root;
		   }
		}
   

//	   To check whether winning condition is true or not
	   public bool IsSomeRowOrColFilled()
		   {

		GameObject[,] tempC = container;
		bool[,] tempIO = IsOccupied;
		for(int i=0; i<3; i++)
		   {
		switch(i)
		   {
		case 0 :
		   tempC = container;
		   tempIO = IsOccupied;
		   break;
		case 1 :
		   tempC = container_left;
		   tempIO = IsOccupied_left;
		   break;
		case 2 :
		   tempC = container_right;
		   tempIO = IsOccupied_right;
		   break; 
		   }

	   for(int j=0;j<tempC.GetLength(0); j++)
		   {
		   GameObject[] tempArray = new GameObject[tempC.GetLength(1)];
		   for(int k=0; k<tempC.GetLength(1); k++)
		   {
		   // A null cell or the last column closes the row, and reaching either without a break
		   // means every earlier cell was occupied. For example, five occupied tiles at k 0 to 4
		   // with a null at k 5 give a five-tile winArray.
		   if(tempC[j,k] ==null || k == (tempC.GetLength(1) - 1))
			   {
		   int num = 0;
		   GameObject[] winArray = new GameObject[k];
		   if(k == tempC.GetLength(1) - 1 && j!= 3 && j!=5)
			   {
				   if(tempIO[j, k] ==true)
				   {
					   
					   tempArray[k] = tempC[j,k];
					   winArray = new GameObject[k+1];
				   }
				   else
				   {
					   break;
				   }
			   }
			   foreach(GameObject temp in tempArray)
				   {
				   if(temp !=null)
				   {
				   winArray[num] = temp;
				   num++;
				   }
				   }
			   tempArray = winArray;
			   numbers.Add(i);
			   lst.Add(tempArray);
		   break;
		   }
		   if(tempIO[j, k] ==true)
		   {
		   tempArray[k] = tempC[j,k];
		   }
		   else
			   {
		   break;
			   }
		   }
		   }
		   }
		// lst is not cleared here, so entries from earlier calls also make this true.
		if(lst.Count !=0)
		   {return true;}
		else
		   {return false;}
		   }
   }
