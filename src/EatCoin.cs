/*
 * Counts coins this object touches, destroying each one, and marks the shared game state as won
 * once the count equals _countWin.
 */
using UnityEngine;

public class EatCoin : MonoBehaviour
{
    int count;
    public int _countWin;
    private void Update()
    {
        _win();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == ("Coin") )
        {
            Destroy(other.gameObject);
            count++;
        }    
    }
    void _win()
    {
        // The check runs every frame and uses exact equality, so a _countWin of 0 sets the win on
        // the first frame.
        if(count == _countWin)
        {
            Func._instance.IsWin = true;
        }    
    }
}
