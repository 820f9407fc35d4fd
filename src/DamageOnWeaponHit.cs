using UnityEngine;

/// <summary>
/// Same rule as DamageOnCollision, with a log on each hit.
/// </summary>
public class DamageOnWeaponHit : MonoBehaviour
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
        _layerID = LayerMask.NameToLayer (Layer);
        hp = EntityToDamage.GetComponent<Health>();
        // No damage is possible during the first ImmunityTime seconds after start.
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
        // Stay events allow repeated damage during long contact, once per ImmunityTime.
        if(time > _lastCollisionTime + ImmunityTime && collision.collider.gameObject.layer == _layerID)
        {
            Debug.Log ("HitByWeapon!");
            hp.HP -= Damage;
            _lastCollisionTime = time;
        }
    }
}
