/*
 * Slides a row of objects sideways by a fixed distance and eases them toward their targets each
 * frame. Next and Last set each object's target x to its current x plus or minus disance and turn
 * on isMove. Update then lerps each object toward its target on the x axis. An object whose target
 * lies within 70 of the centre is also pulled to the origin, scaled to full size and drawn on top,
 * while the others shrink toward 0.8.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextText : MonoBehaviour {
    public GameObject[] moveGameObject;
    public bool isMove;
    float[] x;
    public float disance = 150;
    public float moveSpeed = 5;
    public float scaleSpeed = 7;
    // Use this for initialization
    void Start  () {
        x = new float[moveGameObject.Length];
    }
	
	// Update is called once per frame
	void Update () {
        if (isMove)
        {
            for (int i = 0; i < moveGameObject.Length; i++)
            {
                    moveGameObject[i].transform.localPosition = Vector3.Lerp(moveGameObject[i].transform.localPosition, new Vector3(x[i], 0, 0), moveSpeed * Time.deltaTime);
                    // With disance 150, an object at x -150 gets target 0 on Next and becomes the
                    // centred one, while an object at 0 gets target 150 and shrinks.
                    if((x[i] <70 && x[i] >-70))
                    {
                        moveGameObject[i].transform.localPosition = Vector3.Lerp(moveGameObject[i].transform.localPosition, Vector3.zero, moveSpeed * Time.deltaTime);
                        moveGameObject[i].transform.localScale = Vector3.Lerp(moveGameObject[i].transform.localScale, Vector3.one, scaleSpeed * Time.deltaTime);
                        moveGameObject[i].transform.SetAsLastSibling();
                    }
                    else
                    {
                        moveGameObject[i].transform.localScale = Vector3.Lerp(moveGameObject[i].transform.localScale, new Vector3(0.8f, 0.8f, 0.8f), scaleSpeed * Time.deltaTime);
                    }
            }
        }
    }

    public void Next()
    {
        for (int i = 0; i < moveGameObject.Length; i++)
        {
            // Targets are taken from the current positions, so pressing again before the motion
            // ends counts from wherever each object is at that moment.
            x[i] = moveGameObject[i].transform.localPosition.x + disance;
        }
        isMove = true;
    }

    public void Last()
    {
        for (int i = 0; i < moveGameObject.Length; i++)
        {
            x[i] = moveGameObject[i].transform.localPosition.x - disance;
        }
        isMove = true;
    }
}
