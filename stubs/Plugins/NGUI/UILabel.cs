// Stand-in for NGUI: UILabel (keeps its text; draws nothing).
public class UILabel : UIWidget
{
    public string text = "";
}
