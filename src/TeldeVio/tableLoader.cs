/*
 * Turns JSON table data into typed row objects and stores each table's rows in
 * JsonDataCenter.allData, keyed by the file name without ".json". gettables supplies the 36 file
 * names. load takes one of those names together with its already-parsed LitJson JsonData and picks
 * the matching row class through a string switch. Each row class's static CreateFromJson reads one
 * row as a positional array, converting cells with GameUtils helpers and int.Parse or float.Parse,
 * and each row class exposes its first column through getid. The order of reads in every
 * CreateFromJson must match the column order in the data.
 */
using System.Collections.Generic;
using TeldeVio;
using LitJson;
using UnityEngine;

namespace TeldeVio
{
    /// <summary>
    /// Holds no instance state: both members are static, and the only shared state it changes is
    /// JsonDataCenter.allData, which load adds to once per table it recognises.
    /// </summary>
    public class tableLoader
    {
        /// <summary>
        /// Builds a new array on each call, so a caller can change the result without affecting
        /// later calls. With ".json" removed, each of the 36 entries matches exactly one case label
        /// in load, including the capital letters in goldInfo and posWeight. A name added here
        /// without a matching case is accepted by load but never registered.
        /// </summary>
        public static string[] gettables()
        {
            // No table is built from another, so the order of these names does not change what
            // load produces; it only sets the order a caller walking this array loads them in.
            return new string[]{
            "boss_skill.json",
            "boss.json",
            "geminfo.json",
            "levelup.json",
            "skillinfo.json",
            "gemfragment.json",
            "gemlevelinfo.json",
            "boxsequence.json",
            "box.json",
            "resource.json",
            "elf_info.json",
            "elf_skill.json",
            "elf_upgrade.json",
            "endless_boss.json",
            "endless_buff.json",
            "endless_enemy.json",
            "endless_port.json",
            "donaterule.json",
            "scoreshop.json",
            "donateshop.json",
            "gemcost.json",
            "buffinfo.json",
            "arena.json",
            "fuckword.json",
            "notice.json",
            "skilllevelinfo.json",
            "storearea.json",
            "store.json",
            "goldInfo.json",
            "battlepassaward.json",
            "battlepasstime.json",
            "battlepasslevel.json",
            "posWeight.json",
            "monsterskill.json",
            "monster.json",
            "battle.json"
            };
        }

        /// <summary>
        /// Builds one list per call and registers it only after every row has converted. If any
        /// CreateFromJson throws, for example on a non-numeric cell or a row that is too short, the
        /// exception leaves load and nothing is registered for that table. An empty array still
        /// registers an empty list. An unrecognised name matches no case, so nothing is added and
        /// the list is dropped. Calling load twice for one table passes the same key to allData.Add
        /// a second time.
        /// </summary>
        public static void load(string tablename, JsonData data)
        {
            // Replace removes every ".json" in the string, not just a trailing one: "boss.json"
            // becomes "boss" and "a.json.json" becomes "a". The result is also the key stored in
            // allData, so later lookups must use the bare name, for example "goldInfo".
            tablename = tablename.Replace(".json", "");
            // Typed as the shared tabledata so all cases can use one list; every row class below
            // must therefore be assignable to tabledata. A new list is made on each call, so no
            // two tables share a list.
            List<tabledata> listdata = new List<tabledata>();
            // Matching is ordinal and case-sensitive, and there is no default branch. "GoldInfo"
            // or "posweight" falls through without an error, and that table never appears in
            // allData.
            switch (tablename)
            {
                // Every case follows the same three steps: walk the array, convert each element
                // with that class's CreateFromJson, then register the list under tablename. Adding
                // a table needs its file name in gettables, a case here and a row class with a
                // matching CreateFromJson.
                case "boss_skill":
                    {
                        // foreach over a LitJson array yields its elements in file order, so the
                        // list keeps the row order of the source. Rows with the same id are kept
                        // as separate entries; nothing here sorts them or checks for duplicates.
                        foreach (JsonData item in data)
                        {
                            // The row is a positional JSON array. A JSON object here would be
                            // indexed by position instead of by key, so the data must use arrays
                            // for rows.
                            boss_skill single = boss_skill.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        // Registration comes after the loop so a table that fails partway through
                        // is never half-present in allData.
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "boss":
                    {
                        foreach (JsonData item in data)
                        {
                            // Each boss row is converted on its own; values are not checked
                            // against other tables such as boss_skill.
                            boss single = boss.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                // Three of geminfo's columns are lists; the conversion rules for those cells live
                // in GameUtils.GetIntList.
                case "geminfo":
                    {
                        foreach (JsonData item in data)
                        {
                            geminfo single = geminfo.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "levelup":
                    {
                        foreach (JsonData item in data)
                        {
                            levelup single = levelup.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "skillinfo":
                    {
                        foreach (JsonData item in data)
                        {
                            skillinfo single = skillinfo.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "gemfragment":
                    {
                        foreach (JsonData item in data)
                        {
                            // gemfragment rows include a reward cell, so a bad reward cell
                            // surfaces here as an exception from GameUtils.GetReward, and the
                            // table is skipped.
                            gemfragment single = gemfragment.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "gemlevelinfo":
                    {
                        foreach (JsonData item in data)
                        {
                            gemlevelinfo single = gemlevelinfo.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                // boxsequence and box are separate keys in allData; nothing in this switch links a
                // box row to a sequence row.
                case "boxsequence":
                    {
                        foreach (JsonData item in data)
                        {
                            boxsequence single = boxsequence.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "box":
                    {
                        foreach (JsonData item in data)
                        {
                            // box rows carry a reward cell as well as text and integer cells; a
                            // failure in any of the thirteen reads aborts the whole box table.
                            box single = box.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "resource":
                    {
                        foreach (JsonData item in data)
                        {
                            resource single = resource.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "elf_info":
                    {
                        foreach (JsonData item in data)
                        {
                            // elf_info, elf_skill and elf_upgrade are registered under three
                            // independent keys, each keeping its own row order.
                            elf_info single = elf_info.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "elf_skill":
                    {
                        foreach (JsonData item in data)
                        {
                            elf_skill single = elf_skill.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "elf_upgrade":
                    {
                        foreach (JsonData item in data)
                        {
                            elf_upgrade single = elf_upgrade.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "endless_boss":
                    {
                        foreach (JsonData item in data)
                        {
                            // Each endless_* table (endless_boss, endless_buff, endless_enemy,
                            // endless_port) is built from its own data argument, one load call per
                            // table.
                            endless_boss single = endless_boss.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "endless_buff":
                    {
                        foreach (JsonData item in data)
                        {
                            endless_buff single = endless_buff.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "endless_enemy":
                    {
                        foreach (JsonData item in data)
                        {
                            // endless_enemy reads float columns, so this table depends on the
                            // decimal format accepted by float.Parse in the current culture.
                            endless_enemy single = endless_enemy.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "endless_port":
                    {
                        foreach (JsonData item in data)
                        {
                            // endless_port has eighteen columns, tied with elf_skill for the most
                            // reads per row, so it fails first if the data drops a trailing
                            // column.
                            endless_port single = endless_port.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "donaterule":
                    {
                        foreach (JsonData item in data)
                        {
                            // The donate, shop, store, arena, notice, fuckword, battlepass and
                            // monsterskill row classes read only column 0, so for these tables
                            // only the id must parse as an integer.
                            donaterule single = donaterule.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "scoreshop":
                    {
                        foreach (JsonData item in data)
                        {
                            scoreshop single = scoreshop.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "donateshop":
                    {
                        foreach (JsonData item in data)
                        {
                            donateshop single = donateshop.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "gemcost":
                    {
                        foreach (JsonData item in data)
                        {
                            // gemcost rows hold two integers; a decimal in either cell makes
                            // int.Parse throw and the table is not registered.
                            gemcost single = gemcost.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "buffinfo":
                    {
                        foreach (JsonData item in data)
                        {
                            // buffinfo has a list cell between two integer cells, so its column
                            // positions matter in both directions.
                            buffinfo single = buffinfo.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "arena":
                    {
                        foreach (JsonData item in data)
                        {
                            arena single = arena.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "fuckword":
                    {
                        foreach (JsonData item in data)
                        {
                            fuckword single = fuckword.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "notice":
                    {
                        foreach (JsonData item in data)
                        {
                            notice single = notice.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "skilllevelinfo":
                    {
                        foreach (JsonData item in data)
                        {
                            // skilllevelinfo is kept separate from skillinfo; any join between
                            // them by id is left to the code that reads allData.
                            skilllevelinfo single = skilllevelinfo.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "storearea":
                    {
                        foreach (JsonData item in data)
                        {
                            storearea single = storearea.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "store":
                    {
                        foreach (JsonData item in data)
                        {
                            store single = store.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "goldInfo":
                    {
                        foreach (JsonData item in data)
                        {
                            goldInfo single = goldInfo.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "battlepassaward":
                    {
                        foreach (JsonData item in data)
                        {
                            battlepassaward single = battlepassaward.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "battlepasstime":
                    {
                        foreach (JsonData item in data)
                        {
                            battlepasstime single = battlepasstime.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "battlepasslevel":
                    {
                        foreach (JsonData item in data)
                        {
                            battlepasslevel single = battlepasslevel.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                // As with goldInfo, the key keeps its capital W, so lookups must use "posWeight"
                // exactly.
                case "posWeight":
                    {
                        foreach (JsonData item in data)
                        {
                            posWeight single = posWeight.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "monsterskill":
                    {
                        foreach (JsonData item in data)
                        {
                            monsterskill single = monsterskill.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                case "monster":
                    {
                        foreach (JsonData item in data)
                        {
                            // monster rows parse hp as float, unlike boss and resource, which
                            // parse hp with int.Parse.
                            monster single = monster.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }

                // Last case. A name that matches none of the labels leaves the switch with no
                // action.
                case "battle":
                    {
                        foreach (JsonData item in data)
                        {
                            // battle is the only row class whose list cell is read as strings,
                            // through GameUtils.GetStringList.
                            battle single = battle.CreateFromJson(item);
                            listdata.Add(single);
                        }
                        JsonDataCenter.allData.Add(tablename, listdata);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Reads nine positional columns. Six are scalars read through their text; target, tunnel and
    /// effect are lists, passed as the raw cell to GetIntList or GetFloatList instead of being
    /// turned into text first.
    /// </summary>
    public class boss_skill : tabledata
    {
        public int id;
        public string name;
        public int image;
        public int cool_down;
        /// <summary>
        /// Element layout and length depend on GameUtils.GetIntList and on the data; nothing here
        /// checks the size.
        /// </summary>
        public List<int> target;
        public List<int> tunnel;
        public int action;
        public int skill_class;
        /// <summary>
        /// The only float list among these row classes; every other list field holds int or string.
        /// </summary>
        public List<float> effect;
        /// <summary>
        /// Returns column 0. Every row class in this file implements getid the same way, so callers
        /// can get an id from any tabledata entry.
        /// </summary>
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// index starts at 0 and each read post-increments it, so the n-th assignment reads column
        /// n-1: id is column 0, name column 1 and effect column 8. Moving one of these lines
        /// changes which column each field gets. A row with fewer than nine cells makes the LitJson
        /// indexer throw; extra cells are ignored.
        /// </summary>
        public static boss_skill CreateFromJson(JsonData item)
        {
            boss_skill single = new boss_skill();
            int index = 0;
            // Scalar cells go through ToString, then GameUtils.GetString, then int.Parse. Text
            // such as "1.5" or "abc" throws FormatException, and a value beyond the int range
            // throws OverflowException.
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            // Text columns stop after GameUtils.GetString and are not parsed, so any cell content
            // is accepted here.
            single.name = GameUtils.GetString(item[index++].ToString());
            single.image = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.cool_down = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.target = GameUtils.GetIntList(item[index++]);
            single.tunnel = GameUtils.GetIntList(item[index++]);
            single.action = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.skill_class = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.effect = GameUtils.GetFloatList(item[index++]);
            return single;
        }
    }

    /// <summary>
    /// Seven columns. speed at position 4 is the only float, so a decimal value in any other boss
    /// column fails int.Parse.
    /// </summary>
    public class boss : tabledata
    {
        public int id;
        public int time;
        public int type;
        public int hp;
        public float speed;
        public int way;
        public int gold;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads columns 0 to 6 in declaration order: id, time, type, hp, speed, way, gold.
        /// </summary>
        public static boss CreateFromJson(JsonData item)
        {
            boss single = new boss();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.time = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.type = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.hp = int.Parse(GameUtils.GetString(item[index++].ToString()));
            // float.Parse uses the current culture's number format, so the decimal separator in
            // the data must match that culture.
            single.speed = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.way = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gold = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Ten columns. The lists atcup, summon and skill sit at positions 5, 8 and 9. name at position
    /// 1 stays text, and the others are integers.
    /// </summary>
    public class geminfo : tabledata
    {
        public int id;
        public string name;
        public int race;
        public int rare;
        public int level;
        public List<int> atcup;
        public int cri;
        public int ai;
        public List<int> summon;
        public List<int> skill;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// The two list reads at positions 8 and 9 are adjacent, so swapping summon and skill in
        /// the data would swap them silently with no error.
        /// </summary>
        public static geminfo CreateFromJson(JsonData item)
        {
            geminfo single = new geminfo();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.name = GameUtils.GetString(item[index++].ToString());
            single.race = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.rare = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.atcup = GameUtils.GetIntList(item[index++]);
            single.cri = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.ai = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.summon = GameUtils.GetIntList(item[index++]);
            single.skill = GameUtils.GetIntList(item[index++]);
            return single;
        }
    }

    /// <summary>
    /// Five integer columns; every cell must be whole-number text.
    /// </summary>
    public class levelup : tabledata
    {
        public int id;
        public int rare;
        public int showlevel;
        public int gold;
        public int resource;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads id, rare, showlevel, gold and resource from positions 0 to 4.
        /// </summary>
        public static levelup CreateFromJson(JsonData item)
        {
            levelup single = new levelup();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.rare = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.showlevel = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gold = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.resource = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Five columns, with skillname at position 1 kept as text and the other four parsed as
    /// integers.
    /// </summary>
    public class skillinfo : tabledata
    {
        public int id;
        public string skillname;
        public int max_time;
        public int trigger;
        public int trigger_time;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// A row needs at least five cells; trigger and trigger_time come from positions 3 and 4.
        /// </summary>
        public static skillinfo CreateFromJson(JsonData item)
        {
            skillinfo single = new skillinfo();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.skillname = GameUtils.GetString(item[index++].ToString());
            single.max_time = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.trigger = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.trigger_time = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Five columns. The last, unlockprice, is built by GameUtils.GetReward from the raw cell
    /// instead of being parsed from text.
    /// </summary>
    public class gemfragment : tabledata
    {
        public int id;
        public int rank;
        public int gemfragmentid;
        public int unlocknum;
        public reward unlockprice;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// rank, gemfragmentid and unlocknum at positions 1 to 3 are integers; there is no check
        /// here that gemfragmentid refers to an existing row.
        /// </summary>
        public static gemfragment CreateFromJson(JsonData item)
        {
            gemfragment single = new gemfragment();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.rank = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gemfragmentid = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.unlocknum = int.Parse(GameUtils.GetString(item[index++].ToString()));
            // The whole cell is passed without ToString, so its structure must be whatever
            // GetReward accepts.
            single.unlockprice = GameUtils.GetReward(item[index++]);
            return single;
        }
    }

    /// <summary>
    /// Four integer columns.
    /// </summary>
    public class gemlevelinfo : tabledata
    {
        public int id;
        public int gemid;
        public int level;
        public int atc;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// gemid at position 1 is stored as read, with no check against geminfo ids.
        /// </summary>
        public static gemlevelinfo CreateFromJson(JsonData item)
        {
            gemlevelinfo single = new gemlevelinfo();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gemid = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.atc = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Two integer columns: id and boxtype.
    /// </summary>
    public class boxsequence : tabledata
    {
        public int id;
        public int boxtype;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Any cells after position 1 are ignored.
        /// </summary>
        public static boxsequence CreateFromJson(JsonData item)
        {
            boxsequence single = new boxsequence();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.boxtype = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Thirteen columns. unlockprice at position 11 is a reward cell, and boximg at position 12 is
    /// text. Inserting a column earlier in the data shifts both and breaks the reward read.
    /// </summary>
    public class box : tabledata
    {
        public int id;
        public string boxname;
        public int boxtype;
        public int boxtypelevel;
        public int normal;
        public int rare;
        public int epic;
        public int legend;
        public int money;
        public int gold;
        public int unlocktime;
        public reward unlockprice;
        public string boximg;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Positions 4 to 7 (normal, rare, epic, legend) and 8 to 10 (money, gold, unlocktime) are
        /// all parsed with int.Parse, so decimal values there throw.
        /// </summary>
        public static box CreateFromJson(JsonData item)
        {
            box single = new box();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.boxname = GameUtils.GetString(item[index++].ToString());
            single.boxtype = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.boxtypelevel = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.normal = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.rare = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.epic = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.legend = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.money = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gold = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.unlocktime = int.Parse(GameUtils.GetString(item[index++].ToString()));
            // A reward cell, read like gemfragment's unlockprice through GameUtils.GetReward on
            // the raw cell.
            single.unlockprice = GameUtils.GetReward(item[index++]);
            single.boximg = GameUtils.GetString(item[index++].ToString());
            return single;
        }
    }

    /// <summary>
    /// Seven columns; speed at position 6, the last, is the only float.
    /// </summary>
    public class resource : tabledata
    {
        public int id;
        public int watertime;
        public int firetime;
        public int woodtime;
        public int type;
        public int hp;
        public float speed;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// watertime, firetime and woodtime are read from positions 1, 2 and 3 in that order.
        /// </summary>
        public static resource CreateFromJson(JsonData item)
        {
            resource single = new resource();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.watertime = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.firetime = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.woodtime = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.type = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.hp = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.speed = float.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Ten columns. b_atkf at position 5 is the float; name at position 1 and fire_type at position
    /// 8 stay text.
    /// </summary>
    public class elf_info : tabledata
    {
        public int id;
        public string name;
        public int b_attack;
        public int b_crit;
        public int b_critdmg;
        public float b_atkf;
        public int n_skill;
        public int s_skill;
        public string fire_type;
        public int summon;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// summon at position 9 is a single integer here, while geminfo reads its summon column as
        /// a list.
        /// </summary>
        public static elf_info CreateFromJson(JsonData item)
        {
            elf_info single = new elf_info();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.name = GameUtils.GetString(item[index++].ToString());
            single.b_attack = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.b_crit = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.b_critdmg = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.b_atkf = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.n_skill = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.s_skill = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.fire_type = GameUtils.GetString(item[index++].ToString());
            single.summon = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Eighteen columns. ex_func (5) and buff (12) are lists. name (1), scope (6) and the five
    /// columns from ani_tpye (13) to e_pre_act (17) are text, and the rest are integers.
    /// </summary>
    public class elf_skill : tabledata
    {
        public int id;
        public string name;
        public int dmg_ratio;
        public int ex_dmg;
        public int ex_crit;
        public List<int> ex_func;
        public string scope;
        public int range;
        public int hit;
        public int last;
        public int count;
        public int p_time;
        public List<int> buff;
        public string ani_tpye;
        public string e_bullet;
        public string e_line;
        public string e_hit;
        public string e_pre_act;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// A row must have all eighteen cells, because e_pre_act is read from position 17.
        /// </summary>
        public static elf_skill CreateFromJson(JsonData item)
        {
            elf_skill single = new elf_skill();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.name = GameUtils.GetString(item[index++].ToString());
            single.dmg_ratio = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.ex_dmg = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.ex_crit = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.ex_func = GameUtils.GetIntList(item[index++]);
            // scope is text here, while endless_buff reads its scope column as an integer.
            single.scope = GameUtils.GetString(item[index++].ToString());
            single.range = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.hit = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.last = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.count = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.p_time = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.buff = GameUtils.GetIntList(item[index++]);
            single.ani_tpye = GameUtils.GetString(item[index++].ToString());
            single.e_bullet = GameUtils.GetString(item[index++].ToString());
            single.e_line = GameUtils.GetString(item[index++].ToString());
            single.e_hit = GameUtils.GetString(item[index++].ToString());
            single.e_pre_act = GameUtils.GetString(item[index++].ToString());
            return single;
        }
    }

    /// <summary>
    /// Four columns; zoom at position 3 is the float.
    /// </summary>
    public class elf_upgrade : tabledata
    {
        public int id;
        public int ratio;
        public int rank_img;
        public float zoom;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// ratio and rank_img at positions 1 and 2 must be whole numbers.
        /// </summary>
        public static elf_upgrade CreateFromJson(JsonData item)
        {
            elf_upgrade single = new elf_upgrade();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.ratio = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.rank_img = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.zoom = float.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// Five columns, ending with the skill list at position 4.
    /// </summary>
    public class endless_boss : tabledata
    {
        public int id;
        public string name;
        public int boss_ai;
        public int image;
        public List<int> skill;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// boss_ai and image at positions 2 and 3 are integers; name at position 1 is text.
        /// </summary>
        public static endless_boss CreateFromJson(JsonData item)
        {
            endless_boss single = new endless_boss();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.name = GameUtils.GetString(item[index++].ToString());
            single.boss_ai = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.image = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.skill = GameUtils.GetIntList(item[index++]);
            return single;
        }
    }

    /// <summary>
    /// One row of battle.json: id, key, value, strvarr.
    /// </summary>
    public class battle : tabledata
    {
        public int id;
        public string key;
        public int value;
        public List<string> strvarr;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads id, key, value and strvarr from positions 0 to 3. key is kept as text and value
        /// must parse as an int.
        /// </summary>
        public static battle CreateFromJson(JsonData item)
        {
            battle single = new battle();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.key = GameUtils.GetString(item[index++].ToString());
            single.value = int.Parse(GameUtils.GetString(item[index++].ToString()));
            // Unlike the integer lists elsewhere, this list is converted by GetStringList, so its
            // elements are not parsed as numbers here.
            single.strvarr = GameUtils.GetStringList(item[index++]);
            return single;
        }
    }

    /// <summary>
    /// One row of goldInfo.json: id, gold, time (milliseconds).
    /// </summary>
    public class goldInfo : tabledata
    {
        public int id;
        public int gold;
        public int time;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// All three cells go through int.Parse, so a fractional time throws instead of being
        /// rounded.
        /// </summary>
        public static goldInfo CreateFromJson(JsonData item)
        {
            goldInfo single = new goldInfo();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gold = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.time = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of gemcost.json: id, cost.
    /// </summary>
    public class gemcost : tabledata
    {
        public int id;
        public int cost;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads positions 0 and 1; cost must be a whole number.
        /// </summary>
        public static gemcost CreateFromJson(JsonData item)
        {
            gemcost single = new gemcost();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.cost = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of monster.json: id, level, hp, speed, gold.
    /// </summary>
    public class monster : tabledata
    {
        public int id;
        public int level;
        public float hp;
        public float speed;
        public int gold;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// hp and speed at positions 2 and 3 are floats, so decimal hp values parse here but would
        /// fail in boss or resource rows.
        /// </summary>
        public static monster CreateFromJson(JsonData item)
        {
            monster single = new monster();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.hp = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.speed = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.gold = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of buffinfo.json: id, buff_func, last (milliseconds).
    /// </summary>
    public class buffinfo : tabledata
    {
        public int id;
        public List<int> buff_func;
        public int last;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// The list at position 1 sits between two integer cells; last is read from position 2.
        /// </summary>
        public static buffinfo CreateFromJson(JsonData item)
        {
            buffinfo single = new buffinfo();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.buff_func = GameUtils.GetIntList(item[index++]);
            single.last = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of skilllevelinfo.json: id, skill, level, atcmod, skilleffect.
    /// </summary>
    public class skilllevelinfo : tabledata
    {
        public int id;
        public int skill;
        public int level;
        public List<int> atcmod;
        public List<int> skilleffect;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Two list columns at positions 3 and 4 follow three integer columns.
        /// </summary>
        public static skilllevelinfo CreateFromJson(JsonData item)
        {
            skilllevelinfo single = new skilllevelinfo();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.skill = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.atcmod = GameUtils.GetIntList(item[index++]);
            single.skilleffect = GameUtils.GetIntList(item[index++]);
            return single;
        }
    }

    /// <summary>
    /// One row of endless_port.json with eighteen columns: id, level, wave, tunel, tunel_bg,
    /// enemy_id, amount, b_hp, b_speed, b_coin, interval, cooldown, drop_rate, drop, bonus,
    /// resource, boss_name, evolution_lv.
    /// </summary>
    public class endless_port : tabledata
    {
        public int id;
        public int level;
        public int wave;
        public int tunel;
        public int tunel_bg;
        public int enemy_id;
        public int amount;
        public float b_hp;
        public float b_speed;
        public int b_coin;
        public int interval;
        public int cooldown;
        public List<int> drop_rate;
        public reward drop;
        public int bonus;
        public int resource;
        public string boss_name;
        public int evolution_lv;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// b_hp and b_speed (positions 7 and 8) are floats, drop_rate (12) is an integer list, drop
        /// (13) is a reward cell, and boss_name (16) is text; the rest are integers.
        /// </summary>
        public static endless_port CreateFromJson(JsonData item)
        {
            endless_port single = new endless_port();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.wave = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.tunel = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.tunel_bg = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.enemy_id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.amount = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.b_hp = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.b_speed = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.b_coin = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.interval = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.cooldown = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.drop_rate = GameUtils.GetIntList(item[index++]);
            // The third reward cell in this file, after gemfragment and box, converted by the same
            // GameUtils.GetReward call.
            single.drop = GameUtils.GetReward(item[index++]);
            single.bonus = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.resource = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.boss_name = GameUtils.GetString(item[index++].ToString());
            // evolution_lv is the last read, at position 17, so every endless_port row needs all
            // eighteen cells.
            single.evolution_lv = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of endless_enemy.json: id, type, resource, hp_rate, speed_rate, coin_rate.
    /// </summary>
    public class endless_enemy : tabledata
    {
        public int id;
        public int type;
        public int resource;
        public float hp_rate;
        public float speed_rate;
        public int coin_rate;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// hp_rate and speed_rate at positions 3 and 4 are floats, while coin_rate at position 5
        /// goes through int.Parse and must be a whole number.
        /// </summary>
        public static endless_enemy CreateFromJson(JsonData item)
        {
            endless_enemy single = new endless_enemy();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.type = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.resource = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.hp_rate = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.speed_rate = float.Parse(GameUtils.GetString(item[index++].ToString()));
            single.coin_rate = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of endless_buff.json with ten columns: id, name, brief, image, rare, target_type,
    /// buff_effect, scope, down_level, upper_level. target_type is [use target, elf ids...] and
    /// buff_effect is [effect type, value].
    /// </summary>
    public class endless_buff : tabledata
    {
        public int id;
        public string name;
        public string brief;
        public int image;
        public int rare;
        public List<int> target_type;
        public List<int> buff_effect;
        public int scope;
        public int down_level;
        public int upper_level;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// scope, down_level and upper_level at positions 7 to 9 are integers; the two lists are
        /// taken as GetIntList returns them, with no length check here.
        /// </summary>
        public static endless_buff CreateFromJson(JsonData item)
        {
            endless_buff single = new endless_buff();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.name = GameUtils.GetString(item[index++].ToString());
            single.brief = GameUtils.GetString(item[index++].ToString());
            single.image = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.rare = int.Parse(GameUtils.GetString(item[index++].ToString()));
            // Positions 5 and 6 are adjacent lists, so a missing list cell shifts buff_effect and
            // all three integer columns after it.
            single.target_type = GameUtils.GetIntList(item[index++]);
            single.buff_effect = GameUtils.GetIntList(item[index++]);
            single.scope = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.down_level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.upper_level = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of posWeight.json: id, weight.
    /// </summary>
    public class posWeight : tabledata
    {
        public int id;
        public int weight;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Two integer columns: id and weight.
        /// </summary>
        public static posWeight CreateFromJson(JsonData item)
        {
            posWeight single = new posWeight();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            single.weight = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of monsterskill.json; only the id column is read.
    /// </summary>
    public class monsterskill : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// index is advanced past column 0 but not read again, so any further cells in the row are
        /// skipped.
        /// </summary>
        public static monsterskill CreateFromJson(JsonData item)
        {
            monsterskill single = new monsterskill();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of arena.json; only the id column is read.
    /// </summary>
    public class arena : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Only column 0 must parse; other cells may hold any content.
        /// </summary>
        public static arena CreateFromJson(JsonData item)
        {
            arena single = new arena();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of notice.json; only the id column is read.
    /// </summary>
    public class notice : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Same single-column read as arena; a row with only an id cell is enough.
        /// </summary>
        public static notice CreateFromJson(JsonData item)
        {
            notice single = new notice();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of fuckword.json; only the id column is read.
    /// </summary>
    public class fuckword : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads column 0 only, so the rest of each row is never converted here.
        /// </summary>
        public static fuckword CreateFromJson(JsonData item)
        {
            fuckword single = new fuckword();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of store.json; only the id column is read.
    /// </summary>
    public class store : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// The id from column 0 is the only value kept from each row.
        /// </summary>
        public static store CreateFromJson(JsonData item)
        {
            store single = new store();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of storearea.json; only the id column is read.
    /// </summary>
    public class storearea : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Only the first cell is converted; the shape of later cells is not checked.
        /// </summary>
        public static storearea CreateFromJson(JsonData item)
        {
            storearea single = new storearea();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of scoreshop.json; only the id column is read.
    /// </summary>
    public class scoreshop : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// One int.Parse on column 0; a non-integer id there stops the whole scoreshop table from
        /// loading.
        /// </summary>
        public static scoreshop CreateFromJson(JsonData item)
        {
            scoreshop single = new scoreshop();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of donateshop.json; only the id column is read.
    /// </summary>
    public class donateshop : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// As with scoreshop, only the id cell is read.
        /// </summary>
        public static donateshop CreateFromJson(JsonData item)
        {
            donateshop single = new donateshop();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of donaterule.json; only the id column is read.
    /// </summary>
    public class donaterule : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads the id and nothing else; donaterule and donateshop are registered under separate
        /// keys.
        /// </summary>
        public static donaterule CreateFromJson(JsonData item)
        {
            donaterule single = new donaterule();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of battlepassaward.json; only the id column is read.
    /// </summary>
    public class battlepassaward : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Only column 0 is read, the same as the other two battlepass tables.
        /// </summary>
        public static battlepassaward CreateFromJson(JsonData item)
        {
            battlepassaward single = new battlepassaward();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of battlepasstime.json; only the id column is read.
    /// </summary>
    public class battlepasstime : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Reads the id from column 0; cells after it are left unread.
        /// </summary>
        public static battlepasstime CreateFromJson(JsonData item)
        {
            battlepasstime single = new battlepasstime();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }

    /// <summary>
    /// One row of battlepasslevel.json; only the id column is read.
    /// </summary>
    public class battlepasslevel : tabledata
    {
        public int id;
        public int getid()
        {
            return id;
        }

        /// <summary>
        /// Last row class; the same single id read as the other id-only tables.
        /// </summary>
        public static battlepasslevel CreateFromJson(JsonData item)
        {
            battlepasslevel single = new battlepasslevel();
            int index = 0;
            single.id = int.Parse(GameUtils.GetString(item[index++].ToString()));
            return single;
        }
    }
}
