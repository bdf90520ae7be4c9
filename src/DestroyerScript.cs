/*
 * Recycles trees. When an object tagged Left_Tree or Right_Tree enters this trigger, it is
 * destroyed and a replacement is placed 5 units above the last one on that side, at that side's
 * inspector x. Both y counters start at 21 in Start, so the first replacements land at y 26, then
 * 31, and so on. Left trees also move z forward by 0.1 each time, starting at 0.6; right trees
 * stay at z 0.8.
 */
using UnityEngine;

public class DestroyerScript : MonoBehaviour
{
    public GameObject Left_Tree;
    public GameObject Right_Tree;
    private float zPos;
    private float yLeft_Tree_Pos;
    private float yRight_Tree_Pos;
    public float Left_tree_x_pos;
    public float right_tree_x_pos;

    void Start ()
    {
        zPos = 0.5f;
        yLeft_Tree_Pos = 21;
        yRight_Tree_Pos = 21;
    }
	
	void Update ()
    {
       
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Left_Tree")
        {
            Destroy(other.gameObject);
            MAKE_LEFT_TREE();
        }
        if(other.gameObject.tag == "Right_Tree")
        {
            Destroy(other.gameObject);
            MAKE_RIGHT_TREE();
        }
    }
    void MAKE_LEFT_TREE()
    {
        zPos += 0.1f;
        yLeft_Tree_Pos += 5;
        Vector3 pos = new Vector3(Left_tree_x_pos, yLeft_Tree_Pos, zPos);
        Instantiate(Left_Tree, pos, Quaternion.identity);
    }
    void MAKE_RIGHT_TREE()
    {
        yRight_Tree_Pos += 5;
        Vector3 pos = new Vector3(right_tree_x_pos, yRight_Tree_Pos, 0.8f);
        Instantiate(Right_Tree, pos, Quaternion.identity);
    }

}
