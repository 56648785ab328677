// Stand-ins for the NGUI widgets the scripts use (UIWidget's colour, UILabel, UITexture, UIPanel,
// UIButton, UISlider, UIToggle): plain components that keep the values set on them; nothing is
// drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}
