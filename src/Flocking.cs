/*
 * Drives one soldier each frame. It steers toward lugar until it is within 1 unit, then turns
 * toward direccion and waits. Four rays from Vision (forward 20, sides 15, back 10) switch it to
 * pursuit of any object on another layer except layer 10. A forward ray of length ATTACKDISTANCE
 * triggers a strike that sends hit to the target, and each hit this soldier receives lowers its
 * own life. At zero life it spawns 15 Sangre objects, sends menosuno to division and destroys
 * itself. Motion comes from Rigidbody forces, so the Animator and Rigidbody fetched in Start must
 * be present.
 */
using UnityEngine;

public class Flocking : MonoBehaviour
{
    /// <summary>
    /// PATROL and LOOKAT have switch cases in Update. PURSUIT is set by the ray methods, which do
    /// their own steering.
    /// </summary>
    public const int STATE_PATROL = 0;
    public const int STATE_LOOKAT = 1;
    public const int STATE_PURSUIT = 2;
    public const int STATE_ATTACK = 3;
    int timer;
    public int currentState;
    public int currentWaypoint;
    /// <summary>
    /// division receives menosuno when this soldier dies.
    /// </summary>
    public GameObject division;
    public float speed;
    public float rotspeed;
    public float Distray;
    public float dist;
    Animator anim;
    public GameObject Sangre;
    /// <summary>
    /// lugar is the point to walk to, direccion is the point to face after arriving, and Vision
    /// gives the origin and orientation of every ray.
    /// </summary>
    public Transform lugar;
    public Transform direccion;
    public Transform Vision;
    Rigidbody rigid;
    /// <summary>
    /// _llego is true after arriving or while striking, and move() steers only while it is false.
    /// </summary>
    public bool _llego;
    public int life;
    public bool atacando ;
        
    /// <summary>
    /// dead stops vivo from spawning blood and messaging division a second time before the deferred
    /// Destroy takes effect.
    /// </summary>
    bool dead;
    bool llegoymiro;

    public float ATTACKDISTANCE;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody>();

    }

    // Update is called once per frame
    public void Update()
    {
        // The Animator flags are cleared first each frame, so they stay true only if a later step
        // sets them again that frame.
        anim.SetBool("Moving", false);
        anim.SetBool("Running",false);
        // A distance of 2 or more is wider than the 1-unit arrival radius in move(). The gap
        // between the two values keeps small drift after arrival from restarting the walk.
        if (Vector3.Distance(transform.position, lugar.transform.position) >= 2)
        {
            currentState = STATE_PATROL;
            _llego = false;
        }
                
        // Order matters. combat resets the state to STATE_PATROL after a strike, and the later side
        // and back rays can set PURSUIT again before the switch reads it. Destroy in vivo is
        // deferred, so the rest of Update still runs.
        forward();
        vivo();
        combat();
        left();
        right();
        back();
        // PURSUIT has no case here, because the ray that saw the target has already turned the
        // soldier and applied force this frame.
        switch (currentState)
            {
                case STATE_PATROL:
                {

                    
                    

                    move();

                   
                    
                } break;

                

                case STATE_LOOKAT:
                {
                        anim.SetBool("Moving", false);
                        anim.SetBool("Running", false);
                    // LOOKAT only waits, and returns to PATROL under the same 2-unit rule checked
                    // at the top of Update.
                    if (Vector3.Distance(transform.position, lugar.transform.position) >= 2)
                    {
                        currentState = STATE_PATROL;
                    }
                } break;
            
        }
    }
    
    /// <summary>
    /// Rear sight with range 10. Like the other three sight rays, a hit on a different layer other
    /// than 10 sets PURSUIT, turns the soldier part way toward the object and pushes it forward.
    /// </summary>
    private void back()
    {
        RaycastHit hit;
        if (Physics.Raycast(Vision.transform.position, -Vision.transform.forward, out hit, 10))
        {
            if(hit.collider.gameObject.layer != gameObject.layer)
            {
                if(hit.collider.gameObject.layer != 10)
                {
                    currentState = STATE_PURSUIT;
                    anim.SetBool("Moving", true);
                    anim.SetBool("Running", true);
                    // Copying forward's y keeps the turn close to horizontal. Slerp with
                    // rotspeed*deltaTime, for example 2 * 0.02 = 0.04, covers about 4% of the
                    // angle each frame.
                    Vector3 direction = hit.collider.transform.position - transform.position;
                    direction.y = transform.forward.y;

                    transform.forward = Vector3.Slerp(transform.forward, direction, rotspeed * Time.deltaTime);
                    // AddForce is applied every frame and builds up velocity, so speed sets the
                    // push rather than a fixed travel rate.
                    rigid.AddForce(transform.forward * speed);

                }
                
            }
            
        }
    }
    /// <summary>
    /// Side rays reach 15. The four sight rays run every frame, so if several of them see targets,
    /// each adds its own turn and force in the same frame.
    /// </summary>
    private void left()
    {
        RaycastHit hit;
        if (Physics.Raycast(Vision.transform.position, -Vision.transform.right, out hit, 15))
        {
            if (hit.collider.gameObject.layer != gameObject.layer)
            {
                if (hit.collider.gameObject.layer != 10)
                {
                    currentState = STATE_PURSUIT;
                    anim.SetBool("Moving", true);
                    anim.SetBool("Running", true);
                    Vector3 direction = hit.collider.transform.position - transform.position;
                    direction.y = transform.forward.y;

                    transform.forward = Vector3.Slerp(transform.forward, direction, rotspeed * Time.deltaTime);
                    rigid.AddForce(transform.forward * speed);

                }

            }

        }
    }

    private void right()
    {
        RaycastHit hit;
        if (Physics.Raycast(Vision.transform.position, Vision.transform.right, out hit, 15))
        {
            if (hit.collider.gameObject.layer != gameObject.layer)
            {
                if (hit.collider.gameObject.layer != 10)
                {
                    currentState = STATE_PURSUIT;
                    anim.SetBool("Moving", true);
                    anim.SetBool("Running", true);
                    Vector3 direction = hit.collider.transform.position - transform.position;
                    direction.y = transform.forward.y;

                    transform.forward = Vector3.Slerp(transform.forward, direction, rotspeed * Time.deltaTime);
                    rigid.AddForce(transform.forward * speed);

                }

            }

        }
    }

    /// <summary>
    /// Runs first in Update and, at 20, is the longest sight ray.
    /// </summary>
    private void forward()
    {
        RaycastHit hit;
        if (Physics.Raycast(Vision.transform.position, Vision.transform.forward, out hit, 20))
        {
            if (hit.collider.gameObject.layer != gameObject.layer)
            {
                if (hit.collider.gameObject.layer != 10)
                {
                    currentState = STATE_PURSUIT;
                    anim.SetBool("Moving", true);
                    anim.SetBool("Running", true);
                    Vector3 direction = hit.collider.transform.position - transform.position;
                    direction.y = transform.forward.y;

                    transform.forward = Vector3.Slerp(transform.forward, direction, rotspeed * Time.deltaTime);
                    rigid.AddForce(transform.forward * speed);

                }

            }

        }
    }

    void vivo()
    {
        // Testing for <= 0 rather than == 0 still kills the soldier when several hits in one frame
        // push life below zero.
        if (life <= 0 && !dead)
        {
            dead = true;

            for (int i = 0; i < 15; i++)
            {
                Instantiate(Sangre, Vision.position, Quaternion.identity);
            }

            division.SendMessage("menosuno");
            Destroy(gameObject);
        }
    }

    void combat()
    {
        RaycastHit hit;
        // This ray uses the same direction as forward(). If ATTACKDISTANCE is no more than 20, a
        // target in reach has already been pursued this frame before the strike.
        if (Physics.Raycast(Vision.transform.position, Vision.transform.forward, out hit, ATTACKDISTANCE))
        {
            if (hit.collider.gameObject.layer != gameObject.layer)
            {
                if (hit.collider.gameObject.layer != 10)
                {
                   
                    // Marks arrival so move() stops steering toward lugar while fighting.
                    // STATE_PATROL lets patrol resume once the target leaves the ray.
                    _llego = true;
                    anim.SetBool("Moving", false);
                    anim.SetBool("Running", false);
                    anim.SetTrigger("Attack1Trigger");
                    // SendMessage on the collider reaches the components on its object. On a
                    // Flocking, hit lowers life by one, so the soldier lands one strike per frame
                    // while the target stays in the ray.
                    hit.collider.SendMessage("hit");
                    currentState = STATE_PATROL;

                }

            }

        }
    }

    /// <summary>
    /// Received through SendMessage from another soldier's combat step.
    /// </summary>
    public void hit()
    {
        life--;
    }
    void move()
    {
        // After arrival, move() does nothing until the distance check in Update clears _llego.
        if (_llego == false)
        {
            
                anim.SetBool("Moving", true);
                anim.SetBool("Running", true);
                

                Vector3 direction = lugar.transform.position - transform.position;
                direction.y = transform.forward.y;

                transform.forward = Vector3.Slerp(transform.forward, direction, rotspeed * Time.deltaTime);
                rigid.AddForce(transform.forward * speed);

                // Arrival radius is 1. At distance 0.8 the soldier marks arrival, applies one
                // partial turn of 3*deltaTime toward direccion and switches to LOOKAT. At 1.5 it
                // keeps patrolling.
                if (Vector3.Distance(transform.position, lugar.transform.position) <= 1f)
                {
                    _llego = true;

                    Vector3 direc = direccion.transform.position - transform.position;
                    direc.y = transform.forward.y;

                    transform.forward = Vector3.Slerp(transform.forward, direc, 3f * Time.deltaTime);
                    currentState = STATE_LOOKAT;

                }

                else

                {
                    currentState = STATE_PATROL;
                    _llego = false;

                }
            
            
        }


        
    }
    /// <summary>
    /// Editor-only drawing of the forward and side directions from Vision at unit length, which is
    /// not the ray range.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.DrawRay(Vision.transform.position, Vision.transform.forward);
        Gizmos.DrawRay(Vision.transform.position, Vision.transform.right);
        Gizmos.DrawRay(Vision.transform.position, -Vision.transform.right);
    }
}
