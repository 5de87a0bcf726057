// Stand-in of the NGUI widgets that the game names (UIWidget with its anchors, UIRoot, UILabel,
// UISprite): fields only, nothing is drawn. Not NGUI.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 1280;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget { }
