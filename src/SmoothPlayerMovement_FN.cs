/*
 * Walks the character along a chain of child points under the object tagged "heli_spawn_pos",
 * moving and turning toward one target at a time while its controller is grounded. Start gathers
 * the points and assign_pos picks the first target. Update steps toward the target, and every
 * fifth frame it checks whether the character is within 1 unit of it. On arrival at an action
 * point it hands the target to the "breath" object and deactivates itself. Otherwise a one-frame
 * coroutine calls assign_pos for the next point, and stop_for_seconds holds movement until then.
 */
using UnityEngine;
using Invector.CharacterController;
using System.Collections;

public class SmoothPlayerMovement_FN : MonoBehaviour {

    public Transform[] pos_to_move;

    private Transform target_transform;

    private int counter = 0;

    /// <summary>
    /// Index into pos_to_move. Because assign_pos increments it before use, the first target is
    /// index 1 and the tagged parent at index 0 is skipped.
    /// </summary>
    private int i = 0;

    public float speed = 3.0f;

    public float damping = 1.0f;

    protected  vThirdPersonInput tpInput;

    /// <summary>
    /// Starts true, so Update does nothing until assign_pos has set a target.
    /// </summary>
    private bool stop_for_seconds = true;

    // Use this for initialization
    void Start ()
    {
        tpInput = GetComponent<vThirdPersonInput>();

        pos_to_move = GameObject.FindGameObjectWithTag("heli_spawn_pos").GetComponentsInChildren<Transform>();

        assign_pos();
    
    }
	
	// Update is called once per frame
	void Update ()
    {
        // All movement and arrival checks pause while the grounded check on tpInput.cc is false.
        if (!tpInput.cc.isGrounded)
            return;

        if (!stop_for_seconds)
        {
            float step = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, target_transform.transform.position, step);

            Quaternion rotation = Quaternion.LookRotation(target_transform.position - transform.position);

            // damping scales the slerp fraction. At damping 1 and 60 fps, each frame turns about
            // 1/60 of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, (Time.deltaTime * damping));


            counter++;

            // Distance is only checked every fifth moving frame. At speed 3 and 60 fps, that is
            // 0.25 units of travel between checks, well inside the 1-unit arrival radius.
            if (counter >= 5)
            {

                counter = 0;

                float dist = Vector3.Distance(transform.position, target_transform.position);

                if (dist <= 1.0f)
                {
                    if(target_transform.GetComponent<speed_giver>().is_action_point)
                    {
                        GameObject.FindGameObjectWithTag("breath").SendMessage("switch_to_ist_person", target_transform);
                        this.gameObject.SetActive(false);
                    }else
                    {
                        StartCoroutine(wait_and_assign());

                        // Movement halts until wait_and_assign gives the next point.
                        stop_for_seconds = true;
                    }

                    
                }
            }
        }
    }


    IEnumerator wait_and_assign()
    {
        // Waits one frame before the next point is chosen.
        yield return null;
        assign_pos();
    }
        

    public void assign_pos()
    {
        i++;

        // Past the last point the points after the tagged parent are reversed and i resets to 1.
        // For example, [P,A,B,C,D] at D becomes [P,D,C,B,A] and the target is D again.
        if (i >= pos_to_move.Length)
        {
            i = 1;

            // The bound keeps index 0 fixed. With length 5, (5+1)/2 is 3, so j runs 1 and 2,
            // swapping 1 with 4 and 2 with 3.
            for(int j = 1; j < (pos_to_move.Length + 1) / 2; j++)
            {
                Transform temp = pos_to_move[j];

                pos_to_move[j] = pos_to_move[pos_to_move.Length - j];

                pos_to_move[pos_to_move.Length - j] = temp;

            }

        }

        target_transform = pos_to_move[i];

        stop_for_seconds = false;
    }

    private void OnDestroy()
    {
        StopCoroutine("wait_and_assign");

    }


    /// <summary>
    /// Lets other objects advance the target at once, without waiting for arrival.
    /// </summary>
    public void give_next_pos()
    {
        assign_pos();
    }

}
