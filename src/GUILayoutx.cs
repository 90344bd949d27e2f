using UnityEngine;

/// <summary>
/// Immediate-mode list helpers. Each call lays out the list and handles input for the current IMGUI
/// event, so it has to run on every OnGUI pass.
/// </summary>
public class GUILayoutx
{
    public delegate void DoubleClickCallback(int index);

    /// <summary>
    ///     Selectable list of elements.
    /// </summary>
    /// <returns>The index of the selected element.</returns>
    /// <param name='selected'>The index of the selected element.</param>
    /// <param name='list'>The list of elements to be shown.</param>
    public static int SelectionList(int selected, GUIContent[] list)
    {
        // The string converts to a GUIStyle looked up by name in the current GUI skin.
        return SelectionList(selected, list, "List Item");
    }

    /// <summary>
    ///     Selectable list of elements.
    /// </summary>
    /// <returns>The index of the selected element.</returns>
    /// <param name='selected'>The index of the selected element.</param>
    /// <param name='list'>The list of elements to be shown.</param>
    /// <param name='elementStyle'>Optional element style.</param>
    public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle)
    {
        return SelectionList(selected, list, elementStyle, null);
    }

    /// <summary>
    ///     Selectable list of elements.
    /// </summary>
    /// <returns>The index of the selected element.</returns>
    /// <param name='selected'>The index of the selected element.</param>
    /// <param name='list'>The list of elements to be shown.</param>
    /// <param name='callback'>The double click callback.</param>
    public static int SelectionList(int selected, GUIContent[] list, DoubleClickCallback callback)
    {
        return SelectionList(selected, list, "List Item", callback);
    }

    /// <summary>
    ///     Selectable list of elements.
    /// </summary>
    /// <returns>The index of the selected element.</returns>
    /// <param name='selected'>The index of the selected element.</param>
    /// <param name='list'>The list of elements to be shown.</param>
    /// <param name='elementStyle'>Optional element style.</param>
    /// <param name='callback'>The double click callback.</param>
    public static int SelectionList(int selected, GUIContent[] list, GUIStyle elementStyle, DoubleClickCallback callback)
    {
        // GetRect runs for every element on every event, so the Layout pass and later events
        // reserve the same rects.
        for (var i = 0; i < list.Length; ++i)
        {
            var r = GUILayoutUtility.GetRect(list[i], elementStyle);
            var hover = r.Contains(Event.current.mousePosition);

            // A single click selects the element and consumes the event, so controls handled later
            // in this pass don't also react to it.
            if (hover && Event.current.type == EventType.MouseDown && Event.current.clickCount == 1)
            {
                selected = i;
                Event.current.Use();
            }
            else if (hover && callback != null && Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
            {
                // The second press of a double-click only fires the callback. The selection stays
                // as the first press set it.
                callback(i);
                Event.current.Use();
            }
            else if (Event.current.type == EventType.Repaint)
                elementStyle.Draw(r, list[i], hover, false, i == selected, false);
        }

        // The caller must store the returned index. The selected parameter is a copy, so a click
        // is lost otherwise.
        return selected;
    }

    public static int SelectionList(int selected, string[] list)
    {
        return SelectionList(selected, list, "List Item");
    }

    public static int SelectionList(int selected, string[] list, GUIStyle elementStyle)
    {
        return SelectionList(selected, list, elementStyle, null);
    }

    public static int SelectionList(int selected, string[] list, DoubleClickCallback callback)
    {
        return SelectionList(selected, list, "List Item", callback);
    }

    public static int SelectionList(int selected, string[] list, GUIStyle elementStyle, DoubleClickCallback callback)
    {
        for (var i = 0; i < list.Length; ++i)
        {
            var r = GUILayoutUtility.GetRect(new GUIContent(list[i]), elementStyle);
            var hover = r.Contains(Event.current.mousePosition);
            // Any mouse-down over an element selects it, including the second press of a
            // double-click.
            if (hover && Event.current.type == EventType.MouseDown)
            {
                selected = i;
                Event.current.Use();
            }
            else if (hover && callback != null && Event.current.type == EventType.MouseUp && Event.current.clickCount == 2)
            {
                // This fires on the release that ends a double-click, after the mouse-down before
                // it has already selected the element.
                callback(i);
                Event.current.Use();
            }
            else if (Event.current.type == EventType.Repaint)
                elementStyle.Draw(r, list[i], hover, false, i == selected, false);
        }

        return selected;
    }
}
