using UnityEngine;

// ワープのリストのスクロール
public class WarpScroll : MonoBehaviour
{
}
