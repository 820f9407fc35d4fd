/*
 * Moves a ground enemy each frame: within chaseDistance of the object named Player it heads toward
 * her by x, otherwise it wanders and turns at random, then pushes its Rigidbody2D sideways and
 * hops when fully stopped.
 */
using UnityEngine;

public class AgressiveAI : MonoBehaviour
{
    public float speed;
    public float chaseDistance;
    private Health health;

    public bool isAlive = true;
    /// <summary>
    /// Turn threshold; NextDouble is below 1, so right after a reset to 1 no turn can happen.
    /// </summary>
    double probabilityOfTurn = 1;

    bool movingLeft = true;


    void Start()
    {
        health = gameObject.GetComponent<Health>();
    }

    // Update is called once per frame
    void Update()
    {

        if (health.HP <= 0)
        {
            // Zero HP moves the object to the Environment layer and skips all movement from then
            // on.
            gameObject.layer = LayerMask.NameToLayer("Environment");

            return;
        }


        Vector3 enemyPos = transform.position;
        GameObject player = GameObject.Find("Player");

        // no player, nothing to do
        if (player == null)
        {
            return;
        }

        Vector3 playerPos = player.transform.position;
        float dist = Vector3.Distance(enemyPos, playerPos);

        // chase the player if she gets close else wander and turn at random
        if (dist <= chaseDistance)
        {
            if (enemyPos.x > playerPos.x)
            {
                movingLeft = true;
            }
            else if (enemyPos.x < playerPos.x)
            {
                movingLeft = false;
            }
            probabilityOfTurn = 1;
        }
        else
        {
            System.Random gen = new System.Random();
            if (gen.NextDouble() > probabilityOfTurn)
            {
                movingLeft = !movingLeft;
                probabilityOfTurn = 1;
            }
            else
            {
                // Decays 0.5% per wandering frame: after 100 frames it is about 0.606, a 39%
                // chance to turn.
                probabilityOfTurn = probabilityOfTurn * .995;
            }
        }

        if (isAlive)
        {
            if (movingLeft)
            {
                moveLeft();
            }
            else
            {
                moveRight();
            }

            // Both velocity components exactly zero means the push made no headway, so a vertical
            // velocity of 8 makes it hop.
            if (rigidbody2D.velocity.x == 0)
            {
                if (rigidbody2D.velocity.y == 0)
                {
                    rigidbody2D.velocity = new Vector2(0, 8);
                }
            }
        }
    }

    private void moveRight()
    {
        rigidbody2D.AddForce(new Vector2(speed, 0));
    }

    private void moveLeft()
    {
        rigidbody2D.AddForce(new Vector2(-speed, 0));
    }

}
