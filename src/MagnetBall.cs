/*
 * Simulates magnetic forces on a 2D rigidbody. Every frame it pushes this body away from
 * same-polarity balls and walls within 50 units and pulls it toward opposite-polarity ones.
 * Targets are found by tag once in Start, so objects tagged later are ignored. _isPlus decides
 * which tags count as the same polarity and which as the opposite. Collision callbacks with an
 * opposite-polarity ball write the static _isWinCheck flag, which every MagnetBall shares.
 */
using UnityEngine;

public class MagnetBall : MonoBehaviour {

    /// <summary>
    /// Tagged objects are cached in Start: "Ball+" and "Wall+" go in the Cong arrays, and "Ball-"
    /// and "Wall-" go in the Tru arrays.
    /// </summary>
    GameObject[] _ballCong, _ballTru, _wallCong, _wallTru;
    Rigidbody2D _rigi;

    public bool _isPlus = true;

    /// <summary>
    /// _push scales repulsion from same-polarity objects and _speed scales attraction to opposite
    /// ones. Both are multiplied by Time.deltaTime.
    /// </summary>
    public float _speed = 500, _push = 1000;
    float _hut = 1;

    /// <summary>
    /// This flag is static, so all MagnetBall instances write the same value and the last collision
    /// callback to run decides it.
    /// </summary>
    public static bool _isWinCheck = false;

	// Use this for initialization
	void Start () {
        _rigi = GetComponent<Rigidbody2D>();

        // FindGameObjectsWithTag returns only the objects that are active at this moment.
        _ballCong = GameObject.FindGameObjectsWithTag("Ball+");
        _ballTru = GameObject.FindGameObjectsWithTag("Ball-");
        _wallCong = GameObject.FindGameObjectsWithTag("Wall+");
        _wallTru = GameObject.FindGameObjectsWithTag("Wall-");
    }
	
	// Update is called once per frame
	void Update () {
        _magnet();
	}

    // Hút
    private void _magnet()
    {
        // The repulsion direction points from the other object to this one. Example: this body at
        // (10,0) and a Ball+ at (0,0) are 10 apart, which is under 50, so the direction is (1,0).
        // With _push 1000 and deltaTime 0.02, the force that frame is (20,0). The force does not
        // grow as the distance shrinks.
        if (_isPlus == true)
        {
            for (int i = 0; i < _ballCong.Length; i++)
            {
                float distance = Vector2.Distance(_ballCong[i].transform.position, transform.position);

                // The identity check skips this object if it appears in its own list.
                if (distance < 50 && _ballCong[i] != transform.gameObject)
                {
                    Vector2 direction = (transform.position - _ballCong[i].transform.position);
                    // Normalize sets the vector to zero when the two positions coincide, so no
                    // force is applied in that case.
                    direction.Normalize();

                    _rigi.AddForce(direction * _push * Time.deltaTime);
                }

            }

            for (int i = 0; i < _ballTru.Length; i++)
            {
                float distance = Vector2.Distance(_ballTru[i].transform.position, transform.position);

                // The attraction direction points from this object to the other one.
                Vector2 direction = (_ballTru[i].transform.position - transform.position);
                direction.Normalize();


                float calForceX = _speed / (distance * distance);

                if (distance < 50)
                {
                    
                    _rigi.AddForce(direction * _speed * Time.deltaTime);
                }
            }

            for (int i = 0; i < _wallCong.Length; i++)
            {
                float distance = Vector2.Distance(_wallCong[i].transform.position, transform.position);

                if (distance < 50)
                {
                    Vector2 direction = (transform.position - _wallCong[i].transform.position);
                    direction.Normalize();

                    _rigi.AddForce(direction * _push * Time.deltaTime);
                }

            }

            for (int i = 0; i < _wallTru.Length; i++)
            {
                float distance = Vector2.Distance(_wallTru[i].transform.position, transform.position);

                Vector2 direction = (_wallTru[i].transform.position - transform.position);
                direction.Normalize();
                


                float calForceX = _speed / (distance * distance);

                if (distance < 50)
                {
                    _rigi.AddForce(direction * _speed * Time.deltaTime);
                }
            }
        }
        else if (_isPlus == false)
        {
            // In minus mode the roles swap: Ball- and Wall- repel with _push, and Ball+ and Wall+
            // attract with _speed.
            for (int i = 0; i < _ballTru.Length; i++)
            {
                float distance = Vector2.Distance(_ballTru[i].transform.position, transform.position);

                if (distance < 50 && _ballTru[i] != transform.gameObject)
                {
                    Vector2 direction = (transform.position - _ballTru[i].transform.position);
                    direction.Normalize();

                    _rigi.AddForce(direction * _push * Time.deltaTime);
                }

            }

            for (int i = 0; i < _ballCong.Length; i++)
            {
                float distance = Vector2.Distance(_ballCong[i].transform.position, transform.position);

                Vector2 direction = (_ballCong[i].transform.position - transform.position);
                direction.Normalize();

                if (distance < 50)
                {
                    _rigi.AddForce(direction * _speed * Time.deltaTime);
                }
            }

            
            for (int i = 0; i < _wallTru.Length; i++)
            {
                float distance = Vector2.Distance(_wallTru[i].transform.position, transform.position);

                if (distance < 50 && _wallTru[i] != transform.gameObject)
                {
                    Vector2 direction = (transform.position - _wallTru[i].transform.position);
                    direction.Normalize();

                    _rigi.AddForce(direction * _push * Time.deltaTime);
                }

            }

            for (int i = 0; i < _wallCong.Length; i++)
            {
                float distance = Vector2.Distance(_wallCong[i].transform.position, transform.position);

                Vector2 direction = (_wallCong[i].transform.position - transform.position);
                direction.Normalize();

                if (distance < 50)
                {
                    _rigi.AddForce(direction * _speed * Time.deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// Leaving contact with an opposite-polarity ball sets the flag to true.
    /// </summary>
    private void OnCollisionExit2D(Collision2D other)
    {
        if (_isPlus)
        {
            if (other.transform.gameObject.tag == "Ball-")
            {
                _isWinCheck = true;
            }
        }else 
        {
            if (other.transform.gameObject.tag == "Ball+")
            {
                _isWinCheck = true;
            }
        }
    }

    /// <summary>
    /// This runs on every physics step of contact, so _isWinCheck stays false for as long as this
    /// ball touches an opposite-polarity ball.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
    {
        if (_isPlus)
        {
            if (other.transform.gameObject.tag == "Ball-")
            {
                _isWinCheck = false;
            }
        }
        else
        {
            if (other.transform.gameObject.tag == "Ball+")
            {
                _isWinCheck = false;
            }
        }
    }
}
