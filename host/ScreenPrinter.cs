// The host's screen: the runner's place, and the active NGUI widgets under the UIRoot, a line
// each, with their path from the UIRoot, text and state.
using System.Globalization;
using System.Text;
using UnityEngine;

public static class ScreenPrinter
{
    /// <summary>
    /// Lines come in a fixed order: the level header, the role line only while the role is active,
    /// then the widgets in depth-first order of the hierarchy.
    /// </summary>
    public static string Print()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("== " + Application.loadedLevelName + " ==");
        // The runner, as the player sees it behind the widgets: lane, height and what it does.
        if (PlayerCore.Role != null && PlayerCore.Role.activeInHierarchy)
        {
            Vector3 at = PlayerCore.Role.transform.position;
            // The invariant culture keeps a dot as the decimal sign whatever the machine's locale,
            // so x = -2 prints as "x=-2.0".
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "Role  x={0:0.0} y={1:0.0} z={2:0.0} {3}", at.x, at.y, at.z, PlayerCore.ActionState));
        }
        GameObject root = GameObject.FindGameObjectWithTag("UIRoot");
        if (root != null)
        {
            // The UIRoot itself gets no line, so every path starts at one of its children, as in
            // "Panel/...", which is the form Commands.UIObject takes.
            foreach (Transform child in root.transform) Walk(child, child.name, screen);
        }
        return screen.ToString();
    }

    static void Walk(Transform node, string path, StringBuilder screen)
    {
        // An inactive object hides its whole subtree, since its children are not walked.
        if (!node.gameObject.activeInHierarchy) return;
        string state = Describe(node.gameObject);
        // An object with nothing to describe gets no line, but its children are still walked.
        if (state != null) screen.AppendLine(path + "  " + state);
        foreach (Transform child in node) Walk(child, path + "/" + child.name, screen);
    }

    static string Describe(GameObject obj)
    {
        StringBuilder state = new StringBuilder();
        UILabel label = obj.GetComponent<UILabel>();
        if (label != null) state.Append("\"" + label.text + "\" ");
        UISprite sprite = obj.GetComponent<UISprite>();
        if (sprite != null) state.Append("sprite=" + sprite.spriteName + (sprite.type == UISprite.Type.Filled ? " fill=" + sprite.fillAmount.ToString("0.00") : "") + " ");
        UITexture texture = obj.GetComponent<UITexture>();
        if (texture != null) state.Append("texture=" + (texture.mainTexture != null ? texture.mainTexture.name : "none") + " ");
        UIButton button = obj.GetComponent<UIButton>();
        if (button != null) state.Append(button.isEnabled ? "[button] " : "[button disabled] ");
        UIToggle toggle = obj.GetComponent<UIToggle>();
        if (toggle != null) state.Append(toggle.value ? "[x] " : "[ ] ");
        UISlider slider = obj.GetComponent<UISlider>();
        if (slider != null) state.Append("slider=" + slider.value.ToString("0.00") + " ");
        // "[touch]" is only added when no other part matched, marking an object that only listens
        // for input.
        if (state.Length == 0 && obj.GetComponent<UIEventListener>() != null) state.Append("[touch] ");
        // TrimEnd drops the space after the last part; null tells Walk to print no line.
        return state.Length == 0 ? null : state.ToString().TrimEnd();
    }
}
