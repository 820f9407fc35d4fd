using UnityEngine;

/// <summary>
/// Deals Damage to EntityToDamage when it touches something on the named layer, at most once per
/// ImmunityTime.
/// </summary>
public class DamageOnCollision : MonoBehaviour
{
    // The layer name to compare objects to to grant Immunity frame
    public string Layer;

    // Damage of this attack
    public int Damage;


    // How long after taking damage the player is immune against it.
    public float ImmunityTime;

    // The entity in which to damage
    public GameObject EntityToDamage;

    // Internal Layer ID
    int _layerID;

    // The gameObject's damage object
    Health hp;

    float _lastCollisionTime;

    // Use this for initialization
    void Start()
    {
        // If the layer name doesn't exist this is -1, which matches no object.
        _layerID = LayerMask.NameToLayer (Layer);
        hp = EntityToDamage.GetComponent<Health>();
        // Starting from the current time means there is no damage during the first ImmunityTime
        // seconds.
        _lastCollisionTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        tryDamage(collision);
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        tryDamage(collision);
    }

    private void tryDamage(Collision2D collision)
    { 
        float time = Time.time;
        // Strictly greater: a hit exactly at the end of immunity is ignored.
        if(time > _lastCollisionTime + ImmunityTime && collision.collider.gameObject.layer == _layerID)
        {
            // HP may go below zero; nothing here clamps it.
            hp.HP -= Damage;
            _lastCollisionTime = time;
        }
    }
}
