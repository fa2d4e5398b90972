/*
 * Plays a phone dialogue from CSV rows, starting at beginID. For each row it parses the "check"
 * column and stops on "over". Otherwise it sends the "robot" and "me" columns to their
 * DisplayDialoge boxes one frame apart, then moves on to the next id. ABCidReadOnce skips the
 * automatic run, and ManualSend plays a single row by id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 读电话的初始对话
/// </summary>
    public class Read_Display_dialog : ReadCsv {
        public bool ABCidReadOnce;
        public int beginID;
        public GameObject robotSay,iSay,time;
        private DisplayDialoge robotBox, myBox,timeBox;

        void Start()
        {
            robotBox = robotSay.GetComponent<DisplayDialoge>();
            myBox = iSay.GetComponent<DisplayDialoge>();
            timeBox = time.GetComponent<DisplayDialoge>();
            if(!ABCidReadOnce)
            StartCoroutine("AutoDisplay");
        }

        string Say(string id, string who)
        {
            return GetStringByIdAndName(id, who);
        }

        /// <summary>
        /// Splits on ';'. "over" as the first field ends playback. With a "*" second field and at
        /// least four fields, the third picks the action: "x;*;time;Now " calls SendDateTime("Now
        /// "). Anything else continues.
        /// </summary>
        protected bool Analyse(string words)
        {
            if (words == "") return true;
            string[] s = words.Split(';');
            if (s[0] == "over") return false;
            if (s.Length > 3 && s[1]=="*")
            {
                Debug.Log(s[2]);
                switch (s[2])
                {
                    case "date":
                        timeBox.SendDate(s[3]);
                        break;
                    case "time":
                        timeBox.SendDateTime(s[3]);
                        break;
                }
            }
            return true;
        }

        IEnumerator AutoDisplay()
        {
            bool keep = true;
            int i = 0;
            while (keep)
            {

                // beginID advances, so after the loop it holds the id of the "over" row or of the
                // next unread row.
                keep = Analyse(Say(beginID.ToString(), "check"));
                if (!keep) break;
                yield return null;
                // Send ignores empty strings, so a row with only one speaker adds one bubble.
                robotBox.Send(Say(beginID.ToString(), "robot"));
                yield return null;
                myBox.Send(Say(beginID.ToString(), "me"));
                yield return null;
                beginID += 1;
                i++;
                // Stops after 1001 rows even without an "over" row.
                if (i > 1000) break;
            }
        }

        public void ManualSend(string id)
        {
            // The "over" result is ignored here, so the row's text is still sent.
            Analyse(Say(id, "check"));
            robotBox.Send(Say(id, "robot"));
            myBox.Send(Say(id, "me"));
        }
    }
