/*
 * Gives a rigidbody unit movement, hit points and a set number of lives. OnHit lowers currentHp
 * and updates the health bar a subclass assigns; at zero OnDeath hides the unit and its bar,
 * spends a life, and either schedules Spawn by name or destroys the object.
 */
using UnityEngine;

public abstract class BaseUnit : MonoBehaviour, ITarget
{
	[SerializeField]
	private float speed = 3.5f;
    [SerializeField]
    public int hp = 3;
    [SerializeField]
    protected int damage = 1;
    public int life = 3;
    public Rigidbody rigidBody;
    protected HealthBar healthBar;
    public int currentHp;
    public bool IsDead { get; private set; }

    protected Dash dashAbility;
    protected Attack attackAbility;

    private void Awake()
    {
        currentHp = hp;
        rigidBody = GetComponent<Rigidbody>();
        dashAbility = GetComponent<Dash>();
        attackAbility = GetComponent<Attack>();
    }

    public void Move(float x, float y){
        if (!IsDead)
            rigidBody.velocity = new Vector3(x * speed, rigidBody.velocity.y, y * speed);
    }

    public void OnHit(int damage) {
        currentHp -= damage;
        healthBar.AdjustHealthBar(currentHp, hp);
        if (currentHp <= 0) {
            OnDeath();
        }
    }

    public void OnDeath()
    {
        ToggleVisible(false);
        life--;
        IsDead = true;
        // Starting at 3 lives, the first two deaths respawn the unit after 5 s and the third
        // destroys it.
        if (life > 0)
            Invoke("Spawn", 5f);
        else
            Destroy(gameObject);

    }

    void Spawn() {
        ToggleVisible(true);
        transform.position = new Vector3(0f, 10f, 0f);
        currentHp = hp;
        healthBar.AdjustHealthBar(currentHp, hp);
        IsDead = false;
    }

    public Transform GetTargetPosition()
    {
        return transform;
    }

    public void ToggleVisible(bool isAlive)
    {
        gameObject.SetActive(isAlive);
        healthBar.gameObject.SetActive(isAlive);
    }
}
