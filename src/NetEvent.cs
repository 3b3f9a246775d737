/*
 * Network event hub: handlers keyed by EventId, taking string payloads.
 */
using UnityEngine;

public class NetEvent : EventBase<NetEvent, string, EventId>
{  
}
