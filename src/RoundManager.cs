using UnityEngine;

/// <summary>
/// Keeps the round number and the ball total, and rolls each new row: how many boxes, their health
/// and one bonus.
/// </summary>
public class RoundManager : MonoBehaviour
{
    public static RoundManager instance;
    int num;
    int balls;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(instance);
        }
        instance = this;
    }

    public void Prepare()
    {
        num = 1;
        balls = 1;
    }

    public void roundUp(int balls, int bonus)
    {
        num++;
        this.balls = balls + bonus;
    }

    /// <summary>
    /// The boxes leave at least one column free, since the bonus takes a place that no box holds.
    /// Health runs from the round number up to twice the ball total.
    /// </summary>
    public Round getCountHealth()
    {
        System.Random r = new System.Random();
        Round round = new Round();
        round.num = num;
        round.bonus = 1;
        round.count = r.Next(1, BoxesManager.MAX_IN_ROW - round.bonus + 1);
        round.health = new int[round.count];
        for (int i = 0; i < round.count; i++)
        {
            round.health[i] = r.Next(num, System.Math.Max(num, balls * 2) + 1);
        }
        return round;
    }

    public void GameOver()
    {
        GameController.control.AddScore(num);
    }

    public class Round
    {
        public int num;
        public int count;
        public int[] health;
        public int bonus;
    }
}
