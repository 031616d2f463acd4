/*
 * Static helpers that turn LitJson JsonData arrays and strings into ints, floats, strings and
 * reward objects. It also provides a sequential id counter and an in-place list shuffle that
 * shares one System.Random.
 */
using System;
using System.Collections.Generic;
using TeldeVio;
using UnityEngine;
using LitJson;
using Object = UnityEngine.Object;


namespace TeldeVio
{
    public class GameUtils
    {
        /// <summary>
        /// Ids start at 1 and grow by one per GetId call. The post-increment returns the value
        /// before adding, so the first call gives 1.
        /// </summary>
        private static int id { get; set; } = 1;
        private static System.Random random = new System.Random();
        
        public static int GetId()
        {
            return id++;
        }

        public static int[] GetIntArray(JsonData jsData)
        {
            int[] res = new int[jsData.Count];
            for (int i = 0; i < jsData.Count; i++)
            {
                // Each element is parsed from its text form, so a non-numeric or out-of-range
                // entry throws FormatException or OverflowException.
                res[i] = int.Parse(jsData[i].ToString());
            }

            return res;
        }

        public static List<int> GetIntList(JsonData jsData)
        {
            List<int> res = new List<int>();
            for (int i = 0; i < jsData.Count; i++)
            {
                res.Add(int.Parse(jsData[i].ToString()));
            }

            return res;
        }
        
        public static List<float> GetFloatList(JsonData jsData)
        {
            List<float> res = new List<float>();
            for (int i = 0; i < jsData.Count; i++)
            {
                // float.Parse follows the current culture, so the expected decimal separator
                // depends on it.
                res.Add(float.Parse(jsData[i].ToString()));
            }

            return res;
        }

        public static string GetString(string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                return "0";
            }

            return s;
        }

        public static List<string> GetStringList(JsonData jsData)
        {
            List<string> res =new List<string>();
            for (int i = 0; i < jsData.Count; i++)
            {
                res.Add(jsData[i].ToString());
            }

            return res;
        }

        public static reward GetReward(JsonData jsData)
        {
            reward rew = new reward();
            // The text is split on ':' into a type tag and numbers: "gold:50" gives Gold with
            // count 50, and "gem:3:2" gives Gem with id 3 and count 2.
            string[] items = jsData.ToString().Split(':');
            switch (items[0])
            {
                case "money":
                    rew.type = Protobuf.CURRENCY.Money;
                    rew.count = int.Parse(items[1]);
                    break;
                case "gold":
                    rew.type = Protobuf.CURRENCY.Gold;
                    rew.count = int.Parse(items[1]);
                    break;
                case "rmb":
                    rew.type = Protobuf.CURRENCY.Rmb;
                    rew.count = int.Parse(items[1]);
                    break;
                case "gem":
                    rew.type = Protobuf.CURRENCY.Gem;
                    rew.id = int.Parse(items[1]);
                    rew.count = int.Parse(items[2]);
                    break;
                case "box":
                    rew.type = Protobuf.CURRENCY.Box;
                    rew.id = int.Parse(items[1]);
                    rew.count = int.Parse(items[2]);
                    break;
                // coin sets only count and assigns no type. An unknown tag returns the reward with
                // nothing set.
                case "coin":
                    rew.count = int.Parse(items[1]);
                    break;
                default: break;
            }

            return rew;
        }

        public static List<reward> GetRewardList(JsonData jsData)
        {
            List<reward> res = new List<reward>();
            for (int i = 0; i < jsData.Count; i++)
            {
                reward rew = GetReward(jsData[i]);
                res.Add(rew);
            }

            return res;
        }
        
        public static List<T> Shuffle<T>(List<T> list)
        {
            // Fisher–Yates shuffle in place: for each i from Count down to 1, slot i-1 swaps with
            // a random index in 0..i-1. With Count 3, slot 2 swaps with one of 0..2, then slot 1
            // with 0..1. The same list object is returned.
            for (int i = list.Count; i > 0; i--)
            {
                int index = random.Next(0, i);
                T t = list[i - 1];
                list[i - 1] = list[index];
                list[index] = t;
            }

            return list;
        }
    }
}
