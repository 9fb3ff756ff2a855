/*
 * Provides server-side helpers: counters for messages sent and received, a chat holder that keeps
 * a bounded history of recent messages, and two IComparer sorters that order UserClass entries by
 * name or by score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ServerStatistics
{
	public int msgsSent=0;
	public int msgsReceived=0;
}

[System.Serializable]
class ChatHolder
{
    public List<string> msgs;
    public string msg;
	
    public ChatHolder()
    {
        msg = string.Empty;
        msgs = new List<string>();
    }

    // append msg
    public virtual void AddMsg(string message)
    {
        // History is capped at 25 entries, so when it is full the oldest is removed first; adding
        // a 26th message drops the first one.
        if (msgs.Count >= 25) msgs.RemoveAt(0);
        msgs.Add(message);
    }
}

[System.Serializable]
class CompareByName : System.Collections.IComparer
{
    public virtual int Compare(object userA, object userB) {
        UserClass user1 = userA as UserClass;
        UserClass user2 = userB as UserClass;
        return user1.name.CompareTo(user2.name);
    }
}

[System.Serializable]
class CompareByScore : System.Collections.IComparer
{
    public virtual int Compare(object userA, object userB) {
        UserClass user1 = userA as UserClass;
        UserClass user2 = userB as UserClass;
        // Orders users by ascending score; equal scores compare as 0.
        return user1.score.CompareTo(user2.score);
    }
}
