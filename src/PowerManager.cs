/*
 * Static game-balance math with no state except one shared System.Random. calPower turns a car's
 * part levels into a stat value and can preview one extra level in a given part. Need maps a level
 * index to a threshold. GenerateRandom draws distinct random ints in random order, which
 * RewardController uses for box cards.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerManager : MonoBehaviour {

    public const int Speed = 0;
    public const int Acceleration = 1;
    public const int Controll = 2;
    public const int NOS = 3;
   
    /// <summary>
    /// calPower does not clamp its results to these values.
    /// </summary>
    public const float MaxSpeedValue = 480;
    public const float MaxAccelerationValue = 7000;
    public const float MaxcontrollValue = 100;
    public const float MaxNOSValue = 2400;

    /// <summary>
    /// Levels are copied into locals, so the preview never changes car. When uptype matches a
    /// GarageController part constant, that part gains one level before the stat is computed; any
    /// other uptype previews nothing.
    /// </summary>
    public static float calPower(int type, CarBasicInfo basicCar, Car car, int uptype)
    {
        int nosL = car.nOSLevel;
        int turboL = car.turboLevel;
        int exhaustL = car.exhaustLevel;
        int brakeL = car.brakeLevel;
        int engineL = car.engineLevel;
        int gearL = car.gearLevel;
        int weightL = car.weightLevel;
        int wheelsL = car.wheelsLevel;
        int fuelL = car.fuelLevel;
        int steeringL = car.steeringLevel;

        switch (uptype)
        {
            case GarageController.NOS:
                nosL ++;
                break;
            case GarageController.Turbo:
                turboL ++;
                break;
            case GarageController.Exhaust:
                exhaustL ++;
                break;
            case GarageController.Brake:
                brakeL ++;
                break;
            case GarageController.Engine:
                engineL ++;
                break;
            case GarageController.Gear:
                gearL ++;
                break;
            case GarageController.Weight:
                weightL ++;
                break;
            case GarageController.Tire:
                wheelsL ++;
                break;
            case GarageController.Fuel:
                fuelL ++;
                break;
            case GarageController.Steering:
                steeringL++;
                break;
        }

        switch (type)
        {
            case Speed:
                // Example: basicSpeed 200, with engine, weight and wheels at 2 and fuel at 1,
                // gives (1+1+1+1) × 12.8 = 51.2, for a speed of 251.2.
                return basicCar.basicSpeed + ((engineL * 0.5f) + (weightL * 0.5f) + (wheelsL*0.5f) + fuelL) * 12.8f;
            case Acceleration:
                // Gear counts fully, while exhaust, engine and weight count at half, with 240 per
                // weighted level.
                return basicCar.basicAcceleration + ((exhaustL * 0.5f) + (engineL * 0.5f) + gearL + (weightL * 0.5f)) * 240;
            case Controll:
                return basicCar.basicCongroll + (steeringL + (wheelsL * 0.5f) + brakeL) * 3.2f;
            case NOS:
                // Example: basicNOS 100, nos 1, turbo 1, exhaust 2 gives (200 + 3 × 48) × 2 = 688.
                return (basicCar.basicNOS * 2 + ((nosL + turboL + (exhaustL * 0.5f) )*48)) * 2;
        }
        // Any type other than the four stat ids returns 0.
        return 0;
    }

    /// <summary>
    /// The gaps grow by one each step (1, 1, 2, 3, 4 and so on), so ids 0 to 25 map to 0 up to 301;
    /// any other id, including a negative one, returns 500.
    /// </summary>
    public static int Need(int id)
    {
        switch (id)
        {
            case 0: return 0;
            case 1: return 1;
            case 2: return 2;
            case 3: return 4;
            case 4: return 7;
            case 5: return 11;
            case 6: return 16;
            case 7: return 22;
            case 8: return 29;
            case 9: return 37;
            case 10: return 46;
            case 11: return 56;
            case 12: return 67;
            case 13: return 79;
            case 14: return 92;
            case 15: return 106;
            case 16: return 121;
            case 17: return 137;
            case 18: return 154;
            case 19: return 172;
            case 20: return 191;
            case 21: return 211;
            case 22: return 232;
            case 23: return 254;
            case 24: return 277;
            case 25: return 301;
            default: return 500;
        }
    }
    static System.Random random = new System.Random();
    /// <summary>
    /// Requires count ≤ max − min, because max is exclusive and duplicates are rejected; otherwise
    /// the loop can never fill the set. Example: (4, 0, 36) returns four distinct values from 0 to
    /// 35.
    /// </summary>
    public static List<int> GenerateRandom(int count, int min, int max)
    {
        HashSet<int> candidates = new HashSet<int>();
        while (candidates.Count < count)
        {
            candidates.Add(random.Next(min, max));
        }

        List<int> values = new List<int>();
        values.AddRange(candidates);

        // Fisher–Yates shuffle, since HashSet enumeration order is not a random order.
        for (int counter = values.Count; counter > 1; counter--)
        {
            int pick = random.Next(counter);
            int tmp = values[pick];
            values[pick] = values[counter - 1];
            values[counter - 1] = tmp;
        }
        return values;
    }
}
