/*
 * Stacks visible notifications vertically. A notification that raises its Start event moves to the
 * front of the list; on End it is removed and its y reset to 0. After each change, every visible
 * notification tweens over 0.1 s to a y offset equal to the summed heights of those before it.
 * Start hides the three notification objects and subscribes to their events.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUINotificationArea : MonoBehaviour
{
    public GameUINotificationLore    LoreNotification;
    public GameUINotificationText    TextNotification;
    public GameUINotificationCommand CommandNotification;

    List<GameUINotificationBase> _visibleNotifications = new List<GameUINotificationBase>();

    // Use this for initialization
    void Start()
    {
        // turn off all dialogs initially
        LoreNotification.gameObject.SetActive(false);
        TextNotification.gameObject.SetActive(false);
        CommandNotification.gameObject.SetActive(false);


        // register start end end events    
        RegisterNotification( TextNotification );
        RegisterNotification( LoreNotification );
        RegisterNotification( CommandNotification );
    }

    void HandleNotificationStart( GameUINotificationBase note )
    {
        // Removing first keeps each notification in the list once, and a notification that
        // restarts moves back to the top.
        if(_visibleNotifications.Contains( note ))
        {
            _visibleNotifications.Remove( note );
        }
        _visibleNotifications.Insert( 0, note );

        TweenNotificationsToNewPositions();
    }

    void HandleNotificationEnd( GameUINotificationBase note )
    {
        if(_visibleNotifications.Contains( note ))
        {
            _visibleNotifications.Remove( note );
        }

        // The ending notification snaps to y 0, leaving it at the base for its next showing.
        Vector3 resetPos             = note.transform.localPosition;
        resetPos.y                   = 0.0f;
        note.transform.localPosition = resetPos;

        TweenNotificationsToNewPositions();
    }

    /// <summary>
    /// Example: a list of a text note 80 high followed by a lore note gives y 0 for the text note
    /// and y 80 for the lore note.
    /// </summary>
    void TweenNotificationsToNewPositions()
    {
        GameUINotificationBase prevNote = null;
        float currentOffset = 0.0f;

        for(int i = 0; i < _visibleNotifications.Count; i++)
        { 
            // get note               
            prevNote =  _visibleNotifications[ i ];
            
            // get pos
            Vector3 tweenPos = _visibleNotifications[ i ].transform.localPosition;
            tweenPos.y       = currentOffset;

            TweenPosition.Begin( prevNote.gameObject, 0.1f, tweenPos );
            currentOffset += prevNote.GetNotificationHeight();
        }
    }

    void RegisterNotification( GameUINotificationBase note )
    {
        // Unsubscribing first prevents duplicate handlers if a notification is registered twice.
        UnregisterNotification( note );
        note.Start += HandleNotificationStart;
        note.End   += HandleNotificationEnd;
    }

    void UnregisterNotification( GameUINotificationBase note )
    {
        note.Start -= HandleNotificationStart;
        note.End   -= HandleNotificationEnd;
    }
}
