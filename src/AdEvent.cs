/*
 * Ad result event hub: handlers keyed by AdEventId, taking string payloads.
 */
using UnityEngine;

public class AdEvent : EventBase<AdEvent, string, AdEventId>
{
}
