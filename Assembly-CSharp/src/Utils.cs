using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ZendaNix
{
    /// <summary>
    /// 工具: random draws, named time keys, skill lookups, number formats and input rules.
    /// A skill id is its kind times 10 plus its level 1 to 3: 16021 is kind 1602 at level 1.
    /// </summary>
    public static class Utils
    {
        #region 随机
        /// <summary>
        /// min and max included.
        /// </summary>
        public static float GetR(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// max excluded.
        /// </summary>
        public static int GetR(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// 兵种 from min to max − 1.
        /// </summary>
        public static int GetR兵种(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// 盾/弓/法 left-hand piece from min to max − 1.
        /// </summary>
        public static int GetR盾弓法(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// true with probability bl (0 to 1).
        /// </summary>
        public static bool GetYFbyBl(float bl)
        {
            return UnityEngine.Random.Range(0f, 1f) < bl;
        }

        public static int Range(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        public static float GetRandomFloatValue(int min, int max)
        {
            return UnityEngine.Random.Range((float)min, (float)max);
        }
        #endregion

        #region 计时
        /// <summary>
        /// Time keys: the game time (Time.time) at which each key's countdown ends.
        /// </summary>
        public static Dictionary<string, float> TimeDic = new Dictionary<string, float>();

        /// <summary>
        /// A key not yet in TimeDic starts a countdown of cTime seconds on first reading.
        /// 剩余时间百分比: the share of cTime still left, 1 down to 0.
        /// 剩余时间, 攻击cd时间, 倒计时, 倒计时1.5秒, 记录极短时间内死亡数: the seconds left, 0 or less once run out.
        /// 删除key: removes the key (returns 0). 再加进来: starts the key afresh. 反击: restarts the key with
        /// cTime, so a short cTime ends someone else's cooldown at once.
        /// </summary>
        public static float GetTimeDicByKey(string cKey, float cTime, string c方式)
        {
            switch (c方式)
            {
                case "删除key":
                    TimeDic.Remove(cKey);
                    return 0f;
                case "再加进来":
                case "反击":
                    TimeDic[cKey] = Time.time + cTime;
                    break;
                default:
                    if (!TimeDic.ContainsKey(cKey))
                    {
                        TimeDic.Add(cKey, Time.time + cTime);
                    }
                    break;
            }
            float left = TimeDic[cKey] - Time.time;
            switch (c方式)
            {
                case "剩余时间百分比":
                    return Math.Clamp(left / cTime, 0f, 1f);
                default:
                    return left;
            }
        }
        #endregion

        #region 技能
        public static bool YFHaveSkId(int cSkId, List<int> cSkList)
        {
            return GetSkLv(cSkId, cSkList) > 0;
        }

        /// <summary>
        /// The highest level of cSkId's kind in the list, 0 when it is not there.
        /// </summary>
        public static int GetSkLv(int cSkId, List<int> cSkList)
        {
            int lv = 0;
            foreach (int id in cSkList)
            {
                if (id / 10 == cSkId / 10 && id % 10 > lv)
                {
                    lv = id % 10;
                }
            }
            return lv;
        }

        /// <summary>
        /// The factor of level cLv (1 to 3).
        /// </summary>
        public static float GetBlByLv(int cLv, float[] cBl)
        {
            return cBl[cLv - 1];
        }

        /// <summary>
        /// The factors of every entry of cSkId's kind in the list, added up.
        /// </summary>
        public static float 某技能每个等级系数之合(int cSkId, List<int> cSkList, float[] cBl)
        {
            float sum = 0f;
            foreach (int id in cSkList)
            {
                if (id / 10 == cSkId / 10)
                {
                    sum += cBl[id % 10 - 1];
                }
            }
            return sum;
        }
        #endregion

        #region 数值
        /// <summary>
        /// 个位数, with 10 for 10, 20, 30 and so on: the place of the number in its run of ten.
        /// </summary>
        public static int Get10进制_个位数(int num)
        {
            int gw = num % 10;
            return gw == 0 ? 10 : gw;
        }

        public static int GetMinID(List<float> list)
        {
            int id = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i] < list[id])
                {
                    id = i;
                }
            }
            return id;
        }

        public static int GetMaxID(int[] array)
        {
            int id = 0;
            for (int i = 1; i < array.Length; i++)
            {
                if (array[i] > array[id])
                {
                    id = i;
                }
            }
            return id;
        }

        /// <summary>
        /// 12345 gives 12.35k, 3400000 gives 3.4m, 5000000000 gives 5b; below 1000 the number itself.
        /// </summary>
        public static string 将数字转化kmb进(long num)
        {
            long abs = Math.Abs(num);
            string sign = num < 0 ? "-" : "";
            if (abs < 1000)
            {
                return num.ToString();
            }
            if (abs < 1000000)
            {
                return sign + (abs / 1000d).ToString("0.##") + "k";
            }
            if (abs < 1000000000)
            {
                return sign + (abs / 1000000d).ToString("0.##") + "m";
            }
            return sign + (abs / 1000000000d).ToString("0.##") + "b";
        }

        public static string 将数字转化kmb进(float num)
        {
            return 将数字转化kmb进((long)num);
        }

        /// <summary>
        /// UTF-8 bytes: 3 for a Chinese character, 1 for a letter.
        /// </summary>
        public static int Get字符串字节数(string str)
        {
            return Encoding.UTF8.GetByteCount(str);
        }

        /// <summary>
        /// Size of a damage number: bigger when the hit is big next to the enemy's max HP.
        /// </summary>
        public static float Get飙血的bl(double cAtk, long cHpMax)
        {
            double bl = cAtk / cHpMax;
            if (bl >= 2) return 1.2f;
            if (bl >= 1) return 1.1f;
            if (bl >= 0.5) return 0.95f;
            if (bl >= 0.1) return 0.85f;
            return 0.8f;
        }
        #endregion

        #region 刷兵坐标
        /// <summary>
        /// One of 16 directions around the field centre, turned each wave by c累计阀 (0 to 15), at
        /// 12 to 16 units. Returns {x, z}. c副本类型 is 0 from the only caller (the floor waves).
        /// </summary>
        public static float[] Get每个关卡刷兵随机坐标点(int c累计阀, int c副本类型)
        {
            float angle = (c累计阀 * 22.5f + GetR(-10f, 10f)) * MathF.PI / 180f;
            float distance = GetR(12f, 16f);
            return new[] { MathF.Cos(angle) * distance, MathF.Sin(angle) * distance };
        }

        /// <summary>
        /// A random point on the ring from c基础距 to c基础距 + c随机距 around the centre. Returns {x, z}.
        /// </summary>
        public static float[] GetRoundfunction(float c基础距, int c随机距)
        {
            float angle = GetR(0f, 360f) * MathF.PI / 180f;
            float distance = c基础距 + GetR(0f, c随机距);
            return new[] { MathF.Cos(angle) * distance, MathF.Sin(angle) * distance };
        }
        #endregion

        #region 输入校验
        /// <summary>
        /// 账号: 字母开头，5-16个字母、数字或下划线.
        /// </summary>
        public static bool IsMatchID(string str)
        {
            return Regex.IsMatch(str, "^[a-zA-Z][a-zA-Z0-9_]{4,15}$");
        }

        /// <summary>
        /// 密码: 字母开头，6-18个字母、数字或下划线.
        /// </summary>
        public static bool IsMatchPwd(string str)
        {
            return Regex.IsMatch(str, "^[a-zA-Z][a-zA-Z0-9_]{5,17}$");
        }

        /// <summary>
        /// 昵称: 1-14个字符，不含空白.
        /// </summary>
        public static bool IsMatchName(string str)
        {
            return Regex.IsMatch(str, "^\\S{1,14}$");
        }
        #endregion
    }
}
