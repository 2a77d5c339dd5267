/*
 * Touch handler for one answer index entry. Drag and scroll events are passed on to the main
 * ScrollRect, so the list still scrolls when a gesture starts on the entry. A click sends this
 * entry's number to Answer1.OnIndexClick. Both references come through the setters, and each
 * forward is skipped while its reference is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnswerListTouchEvent : EventTrigger {
    public int no;
    private ScrollRect m_mainScroll;
    private Answer1 m_object;

    public void SetQuestListOne(Answer1 obj) {
        m_object = obj;
    }

    public void SetScrollRect (ScrollRect scroll) {
        m_mainScroll = scroll;
    }

    /// <summary>
    /// This override is empty, so triggers registered for PointerDown do not fire. Among these
    /// overrides, only the click override calls the base.
    /// </summary>
    public override void OnPointerDown(PointerEventData data) {
    }

    public override void OnBeginDrag(PointerEventData eventData) {
        if (m_mainScroll != null) {
            m_mainScroll.OnBeginDrag(eventData);
        }
    }

    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        if (m_object != null) {
            m_object.OnIndexClick(no);
        }
    }

    public override void OnDrag(PointerEventData eventData) {
        if (m_mainScroll != null) {
            m_mainScroll.OnDrag(eventData);
        }
    }

    public override void OnEndDrag(PointerEventData eventData) {
        if (m_mainScroll != null) {
            m_mainScroll.OnEndDrag(eventData);
        }
    }

    public override void OnScroll(PointerEventData eventData) {
        if (m_mainScroll != null) {
            m_mainScroll.OnScroll(eventData);
        }
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData) {
        if (m_mainScroll != null) {
            m_mainScroll.OnInitializePotentialDrag(eventData);
        }
    }
}
