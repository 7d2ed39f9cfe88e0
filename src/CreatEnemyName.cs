/*
 * Hands out enemy display names by flag code, picking at random among that flag's names not yet
 * used since the last ResetName. Used names go into one static list that all flags share. Once
 * every name of a flag is taken, the pick falls back to the flag's full list and may repeat a
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GenerateChineseWords
{
    /// <summary>
    /// 按国旗编号生成敌人名字，一局内不重复
    /// </summary>
    public static class CreatEnemyName
    {
        //国旗编号1-10对应的名字
        static readonly string[][] Names =
        {
            new[] { "李明", "王芳", "张伟", "刘洋", "陈静" },
            new[] { "Jack", "Emily", "Michael", "Sarah", "David" },
            new[] { "Oliver", "Harry", "Amelia", "George", "Lily" },
            new[] { "Haruto", "Yui", "Sota", "Hina", "Ren" },
            new[] { "Minjun", "Seoyeon", "Jihoon", "Jiwoo", "Hyun" },
            new[] { "Louis", "Chloe", "Hugo", "Manon", "Lucas" },
            new[] { "Lukas", "Hanna", "Felix", "Lena", "Jonas" },
            new[] { "Ivan", "Olga", "Dmitri", "Anna", "Sergei" },
            new[] { "Pedro", "Ana", "Joao", "Beatriz", "Rafael" },
            new[] { "Arjun", "Priya", "Rahul", "Ananya", "Vikram" }
        };
        //本局已用的名字
        static List<string> UsedNames = new List<string>();

        public static string GetNameBy(int flagCode)
        {
            // flagCode is 1-based, so only 1 to 10 are valid; any other value throws an index
            // exception.
            string[] names = Names[flagCode - 1];
            List<string> free = names.Where(n => !UsedNames.Contains(n)).ToList();
            //该国名字用完时只能重复
            if (free.Count == 0)
            {
                free = names.ToList();
            }
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Count - 1.
            string name = free[Random.Range(0, free.Count)];
            // A repeated name is added again, so the list can hold duplicates until ResetName
            // clears it.
            UsedNames.Add(name);
            return name;
        }

        /// <summary>
        /// 新的一局，名字重新可用
        /// </summary>
        public static void ResetName()
        {
            UsedNames.Clear();
        }
    }
}
