/*
 * Builds a 5x5 grid of number buttons from the chosen skin prefab, fills it from a shuffled pool
 * and refills a cell each time the expected number is tapped. Awake rebuilds the buttons and
 * shuffles the pool, and Start then shows the first 25 numbers. processClick, called by
 * BtnNumberEvent, swaps the tapped cell for the next pool entry and reports the tap to the game
 * manager. data mirrors what each button shows, savePosition is the next unread pool index, and
 * waitNumber is the number every button compares against.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BtnNumberCollection : MonoBehaviour {

    public enum GameType
    {
        Till50,
        Infinite
    }
    public GameType type;

    public int waitNumber;
    public bool dataReceived;

    public List<GameObject> arrayButton = new List<GameObject>();
    public GameObject skinNumberPrefabs;

    /// <summary>
    /// Number currently shown on each of the 25 buttons, with the same index as arrayButton.
    /// </summary>
    int[] data;
    /// <summary>
    /// Shuffled pool: entries 0-24 seed the grid, and later entries are read in order as cells
    /// refill.
    /// </summary>
    int[] storeData;
    int savePosition;

    // Use this for initialization
    void Awake () {

        // skinUse is 1-based, so ChangeSkin gets it minus one as the index into the prefab list.
        int skinId = (int)LocalData1ToSky.instance.userData["skinUse"];
        ChangeSkin(skinId - 1);

        if(type == GameType.Till50)
        {
            storeData = new int[50];
            for(int i = 0; i < 50; ++i)
            {
                storeData[i] = i + 1;
            }

            // Random number
            for(int i = 0; i < 33; ++i)
            {
                int r1, r2, temp;
                
                // Swaps stay inside the bands 0-24, 25-34 and 35-49, since Range's upper bound is
                // exclusive. The first grid therefore always holds 1-25, and 26-35 are drawn
                // before 36-50.
                r1 = UnityEngine.Random.Range(0, 25);
                r2 = UnityEngine.Random.Range(0, 25);
                temp = storeData[r1];
                storeData[r1] = storeData[r2];
                storeData[r2] = temp;
                
                r1 = UnityEngine.Random.Range(25, 35);
                r2 = UnityEngine.Random.Range(25, 35);
                temp = storeData[r1];
                storeData[r1] = storeData[r2];
                storeData[r2] = temp;
                
                r1 = UnityEngine.Random.Range(35, 50);
                r2 = UnityEngine.Random.Range(35, 50);
                temp = storeData[r1];
                storeData[r1] = storeData[r2];
                storeData[r2] = temp;
            }
        }
        else if(type == GameType.Infinite)
        {
            storeData = new int[900];
            for(int i = 0; i < 900; ++i)
            {
                storeData[i] = i + 1;
            }
            // Random number
            for(int i = 0; i < 33; ++i)
            {
                int r1, r2, temp;
                // As in Till50, the first 25 slots are shuffled only among themselves, so the
                // first grid holds 1-25.
                r1 = UnityEngine.Random.Range(0, 25);
                r2 = UnityEngine.Random.Range(0, 25);
                temp = storeData[r1];
                storeData[r1] = storeData[r2];
                storeData[r2] = temp;
                for (int j = 0; j < 80; j++)
                {
                    // Block j covers indices 25+10j to 34+10j, so the last block (j=79) ends at
                    // 824 and entries 825-899 keep their order.
                    int idFrom = 25 + j * 10;
                    int idEnd = 25 + ((j+1) * 10);
                    r1 = UnityEngine.Random.Range(idFrom, idEnd);
                    r2 = UnityEngine.Random.Range(idFrom, idEnd);
                    temp = storeData[r1];
                    storeData[r1] = storeData[r2];
                    storeData[r2] = temp;
                }   
            }
        }

        data = new int[25];
        savePosition = 0;
    }
    void Start()
    {
        for(int i = 0; i < 25; ++i)
        {
            // Relies on ChangeSkin having attached BtnNumberEvent to every button during Awake.
            arrayButton[i].GetComponent<BtnNumberEvent>().setNumber(storeData[i]);
            data[i] = storeData[i];
        }
        // The first refill reads storeData[25].
        savePosition = 25;
        dataReceived = true;
    }

    void ChangeSkin(int skinId)
    {
        GameObject skinNumberPrefab = skinNumberPrefabs.GetComponent<ArrayCollections>().collect[skinId];
        for (int i = 0; i < 25; i++)
        {
            // Each position is read from the placeholder in the inspector list before it is
            // destroyed, so arrayButton must already hold 25 placed objects.
            Vector3 tempPos = arrayButton[i].transform.localPosition;
            if (arrayButton[i] != null) Destroy(arrayButton[i]);
            arrayButton[i] = (GameObject)Instantiate(skinNumberPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            BtnNumberEvent cls = arrayButton[i].AddComponent<BtnNumberEvent>();
            cls.mainClass = this;
            int row = (i % 5) + 1;
            int col = (i / 5) + 1;
            // The name is two digits, (i/5)+1 then (i%5)+1, and processClick parses it back to i;
            // for example, i=7 gives "23".
            arrayButton[i].name = string.Format("{0}{1}", col, row);
            arrayButton[i].transform.parent = gameObject.transform;
            arrayButton[i].transform.localPosition = tempPos;
            arrayButton[i].transform.localScale = Vector3.one;
        }
    }

    public void processClick(string n)
    {
        //	attach click button event to here
        //	post number to network
        int row = Int32.Parse(n.Substring(0, 1));
        int col = Int32.Parse(n.Substring(1, 1));
        // Inverts ChangeSkin's naming: "23" gives (2-1)*5 + (3-1) = 7, which is the button's
        // index.
        int id = (row-1) * 5 + (col-1);

        if(type == GameType.Till50) 
        {
            // If waitNumber starts at 1, 25 refills read exactly storeData[25..49]; after that,
            // the tapped cell is disabled instead of refilled.
            if (waitNumber <= 25)
            {
                data[id] = storeData[savePosition++];
                arrayButton[id].GetComponent<BtnNumberEvent>().resetNumberShake(data[id]);
            }
            else
            {
                arrayButton[id].collider.enabled = false;
            }
            // Till50 reports the number just tapped and then advances. Infinite advances first and
            // reports the new value along with the cell's coordinates.
            GameClassicManager.instance.notifServerNumberClicked(waitNumber);
            waitNumber++;
        }
        else if(type == GameType.Infinite)
        {
            data[id] = storeData[savePosition++];
            arrayButton[id].GetComponent<BtnNumberEvent>().resetNumberShake(data[id]);
            waitNumber++;
            GameInfiniteManager.instance.notifServerNumberClicked(waitNumber, row, col);
        }
        

    }

    public void SetCollider(bool colide)
    {    
        for(int i = 0; i < 25; ++i)
        {
            arrayButton[i].collider.enabled = colide;
        }
    }

    public void SetVisible(bool visible)
    {
        for (int i = 0; i < 25; ++i)
        {
            // Toggles every NGUI widget under the button, while the GameObjects themselves stay
            // active.
            UIWidget[] listWidget = arrayButton[i].GetComponentsInChildren<UIWidget>();
            foreach (UIWidget wdiget in listWidget)
            {
                wdiget.enabled = visible;
            }
        }
    }

    /// <summary>
    /// Linear search of the shown numbers; returns the button index, or -1 if n is not on the grid.
    /// </summary>
    public int findPosition(int n)
    {
        int savePos = -1;
        for(int i = 0; i < 25; ++i)
        {

            if(n == data[i])
            {
                savePos = i;
                break;
            }
        }

        return savePos;
    }

    /// <summary>
    /// Replays the grow-in animation on each button with the number it already shows.
    /// </summary>
    public void ResetAllNumbers()
    {
        for (int i = 0; i < 25; ++i)
        {
            arrayButton[i].GetComponent<BtnNumberEvent>().resetNumber(data[i]);
        }

    }
}
