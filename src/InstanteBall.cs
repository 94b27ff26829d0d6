/*
 * Spawns the _ball prefab _numBall times under this object, one every second, at a fixed local
 * spot and scale, while _txt shows each frame how many are still to come.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstanteBall : MonoBehaviour {

    public GameObject _ball;
    public int _numBall;
    public Text _txt;

    private int count;

    void Start()
    {
        count = _numBall;
        StartCoroutine(_delay());
    }

    void Update()
    {
        _txt.text = count.ToString();
    }

	IEnumerator _delay()
    {
        for (int i = 0; i < _numBall; i++)
        {
            yield return new WaitForSeconds(1);
            GameObject Ball = Instantiate(_ball);
            Ball.transform.SetParent(this.transform);
            Ball.transform.localScale = new Vector2(10, 10);
            Ball.transform.localPosition = new Vector2(0, -28.6f);
            // Counts down from _numBall and reaches 0 right after the last spawn.
            count--;
        }
    }
}
