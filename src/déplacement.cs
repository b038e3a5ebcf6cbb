/*
 * Moves a CharacterController: vertical input walks along the facing direction, horizontal input
 * turns it, and jumping or gravity sets vertical speed each frame.
 */
using UnityEngine;

public class déplacement : MonoBehaviour
{
 
    public float speed = 6f;
    public float jumpspeed = 8f;
    public float gravity = 20f;
    private Vector3 moveD = Vector3.zero;
    private CharacterController Cac;
    private void Start()
    {

        Cac = GetComponent<CharacterController>();

    }

    private void Update()
    {
       

    if (Cac.isGrounded) { 
       moveD = new Vector3(0, 0, Input.GetAxis("Vertical"));
       moveD = transform.TransformDirection(moveD);
       moveD = moveD * speed;

       if (Input.GetButton("Jump"))
        {
            moveD.y = jumpspeed;
        }
    }
        // moveD persists while airborne, so horizontal speed carries over and gravity keeps
        // accumulating until grounded.
        moveD.y -= gravity * Time.deltaTime;
        transform.Rotate(Vector3.up * Input.GetAxis("Horizontal") * Time.deltaTime * speed * 10f);


        Cac.Move(moveD * Time.deltaTime);
    }
}
