/*
 * Picks one pass stream per check instead of running them all: at random, in list order or in a
 * seeded shuffle. Sequence and Shuffle walk an order array with counter and rebuild it with a
 * fresh seed after each full cycle. The seed and counter are saved, so a loaded career resumes the
 * same order at the same point.
 */
using System.Collections;
using UnityEngine;

public class MultiDroplet : Droplet
{
    public OrderType orderType;
    public int counter;
    int seed;
    public int[] order;

    void Start()
    {
        seed = MyExtensions.TrueRandomInt();
        InitialiseOrder();
    }

    void InitialiseOrder()
    {
        order = new int[passStreams.Count];
        for (int i = 0; i < passStreams.Count; i++)
        {
            order[i] = i;
        }

        if (orderType == OrderType.Shuffle)
        {
            order.Shuffle(seed, order.Length*5);
        }
        // Keeps a saved counter within range if the stream list has shrunk.
        counter %= order.Length;
    }

    public enum OrderType { Sequence, Random, Shuffle }

    public override void SaveCareer()
    {
        CareerData.SaveInt(gameObject.name + "_SEED", seed);
        CareerData.SaveInt(gameObject.name + "_CNTR", counter);
        base.SaveCareer();
    }

    public override void LoadCareer()
    {
        seed = CareerData.LoadInt(gameObject.name + "_SEED", seed);
        counter = CareerData.LoadInt(gameObject.name + "_CNTR", counter);
        base.LoadCareer();
        InitialiseOrder();
    }

    public override IEnumerator Check()
    {
        if (!CooledDown())
        {
            foreach (Droplet dpl in failStreams)
            {
                yield return dpl.Check();
            }
        }
        else
        {
            if (orderType == OrderType.Random)
            {
                yield return passStreams[UnityEngine.Random.Range(0, order.Length)].Check();
            }
            else
            {
                // The index is read before a wrap reshuffles the order: with order [2,0,1] and
                // counter 2, stream 1 runs and a new order is built.
                int index = order[counter];
                counter++;
                if (counter >= order.Length)
                {
                    counter = 0;
                    seed = MyExtensions.TrueRandomInt();
                    InitialiseOrder();
                }
                yield return passStreams[index].Check();
            }
        }
    }
}
