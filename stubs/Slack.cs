// Stand-in for the Slack API client: Slack's server can't be had, so a post is a log line.
using System.Collections;
using UnityEngine;

namespace Slack
{
    public class PostMessageData
    {
        public string token;
        public string channel;
        public string text;
    }

    public static class SlackAPI
    {
        public static IEnumerator PostMessage(PostMessageData data)
        {
            Debug.Log("Slack " + data.channel + ": " + data.text);
            yield break;
        }
    }
}
