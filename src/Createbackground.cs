/*
 * Activates a random ground piece and stacks it on top of the previous one, so each createchunk
 * call extends a vertical column.
 */
using UnityEngine;

public class Createbackground : MonoBehaviour {
 
    public GameObject lastgameobject;
    public GameObject[] ground;
    private GameObject lastchild;

	// Use this for initialization
	void Start () {
	
	}

    public void createchunk()
    {
        lastchild = lastgameobject;

        int num = Random.Range(0, ground.Length);
        ground[num].SetActive(true);
        lastgameobject = ground[num];

        // A repeated pick moves to the next entry, wrapping the last index to 0, so consecutive
        // chunks use different objects when the array holds two or more.
        if (lastchild == lastgameobject) {
            if (num < ground.Length - 1)
            {
                num++;
                lastgameobject = ground[num];
            }
            else
            {
                num = 0;
                lastgameobject = ground[num];
            }
            lastgameobject.SetActive (true);
        }

       

        // The new y is the previous chunk's y plus its renderer height, e.g. 4 + 2 = 6.
        lastgameobject.transform.localPosition = new Vector3(0, lastchild.transform.localPosition.y + lastchild.transform.GetComponent<Renderer>().bounds.size.y, 0);
        lastchild = lastgameobject;
    }
}
