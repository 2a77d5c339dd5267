/*
 * Lets the player draw on ten 128 by 128 pages inside a memo window. Pointer-down and drag
 * positions are mapped from screen space to pixels and stamped into the current page's color
 * buffer with a square pen. After each change the page is copied into one shared texture. Page
 * buffers are created on first use and start white, and GetBuffer hands out a page's live array.
 * Closing sets a save flag and asks the scene to save both the memo and the game.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Memo : MonoBehaviour, IPointerDownHandler, IDragHandler
{
  /// <summary>
  /// メモのサイズ
  /// </summary>
  private const int MEMO_WIDTH = 128;
  private const int MEMO_HEIGHT = 128;

  /// <summary>
  /// ページ数
  /// </summary>
  private const int MEMO_PAGE_NUM = 10;

  /// <summary>
  /// ペンの太さ (中心からのドット数)
  /// </summary>
  private const int MEMO_PEN_SIZE = 1;

  public GameMainScene m_scene;

  /// <summary>
  /// メモのウィンドウ
  /// </summary>
  [SerializeField]
  private GameObject m_window;

  /// <summary>
  /// メモを描く画像
  /// </summary>
  [SerializeField]
  private RawImage m_image;

  /// <summary>
  /// ページ番号
  /// </summary>
  [SerializeField]
  private Text m_pageText;

  /// <summary>
  /// 各ページの画素
  /// </summary>
  private Color[][] m_buffer;

  /// <summary>
  /// One texture serves every page; SetBuffer overwrites its pixels whenever the page or drawing
  /// changes.
  /// </summary>
  private Texture2D m_texture;

  // 表示中のページ
  private int m_page;

  // 最後に描いた位置
  private int m_lastX;
  private int m_lastY;


  /**
   * @fn
   * おきまりの開始処理
   */
  void Start(
  )
  {
    m_window.SetActive(false);
  }

  /// <summary>
  /// バッファの準備
  /// </summary>
  private void InitBuffer(
  )
  {
    // Buffers are made once, on the first call from any method, so GetBuffer works even before the
    // memo has been opened.
    if (m_buffer != null)
      return;

    m_buffer = new Color[MEMO_PAGE_NUM][];
    for (int i = 0; i < MEMO_PAGE_NUM; i++)
    {
      // Laid out row by row from the bottom, as Texture2D.SetPixels expects: pixel (x, y) is at
      // index y * 128 + x.
      m_buffer[i] = new Color[MEMO_WIDTH * MEMO_HEIGHT];
      ClearBuffer(i);
    }
  }

  /// <summary>
  /// ページを白くする
  /// </summary>
  private void ClearBuffer(
    int no
  )
  {
    Color[] buf = m_buffer[no];
    for (int i = 0; i < buf.Length; i++)
    {
      buf[i] = Color.white;
    }
  }

  /// <summary>
  /// ページの画素を取得
  /// </summary>
  public Color[] GetBuffer(
    int no
  )
  {
    InitBuffer();
    // Returns the live array, so a caller's changes appear after the next SetBuffer.
    return m_buffer[no];
  }

  /// <summary>
  /// 表示中のページをテクスチャに入れる
  /// </summary>
  public void SetBuffer(
  )
  {
    InitBuffer();
    if (m_texture == null)
    {
      // Created on first display and given to the RawImage once; later calls only refresh the
      // pixels.
      m_texture = new Texture2D(MEMO_WIDTH, MEMO_HEIGHT);
      m_image.texture = m_texture;
    }
    m_texture.SetPixels(m_buffer[m_page]);
    // Apply uploads the new pixels so the RawImage shows them.
    m_texture.Apply();
  }

  /// <summary>
  /// メモを開く
  /// </summary>
  public void MemoStart(
  )
  {
    SetBuffer();
    SetPageText();
    m_window.SetActive(true);
  }

  private void SetPageText(
  )
  {
    // The page is shown counting from 1, so index 0 reads "1/10".
    m_pageText.text = "" + (m_page + 1) + "/" + MEMO_PAGE_NUM;
  }


  /// <summary>
  /// 押したとき (線の始まり)
  /// </summary>
  public void OnPointerDown(
    PointerEventData eventData
  )
  {
    // Events that arrive while the window is hidden draw nothing.
    if (!m_window.activeSelf)
      return;

    // The press position is kept so the next drag draws a line starting from it.
    GetPixelPos(eventData, out m_lastX, out m_lastY);
    DrawPoint(m_lastX, m_lastY);
    SetBuffer();
  }

  /// <summary>
  /// ドラッグしたとき (前の位置から線を引く)
  /// </summary>
  public void OnDrag(
    PointerEventData eventData
  )
  {
    if (!m_window.activeSelf)
      return;

    int x, y;
    GetPixelPos(eventData, out x, out y);
    // Joining to the last position fills the gap between drag events that arrive far apart.
    DrawLine(m_lastX, m_lastY, x, y);
    m_lastX = x;
    m_lastY = y;
    SetBuffer();
  }

  /// <summary>
  /// 画面の位置を画像の画素の位置にする
  /// </summary>
  private void GetPixelPos(
    PointerEventData eventData,
    out int x,
    out int y
  )
  {
    Vector2 pos;
    // Converts the screen point into the image's local space using the camera that saw the press.
    RectTransformUtility.ScreenPointToLocalPointInRectangle(m_image.rectTransform, eventData.position, eventData.pressEventCamera, out pos);
    Rect rect = m_image.rectTransform.rect;
    // rect.x and rect.y are the lower-left corner in local space, so the left or bottom edge maps
    // to 0. For example, on a 256-wide image, a point 64 units from the left edge gives x = 64 *
    // 128 / 256 = 32.
    x = (int)((pos.x - rect.x) * MEMO_WIDTH / rect.width);
    y = (int)((pos.y - rect.y) * MEMO_HEIGHT / rect.height);
  }

  /// <summary>
  /// 線を引く (ブレゼンハム)
  /// </summary>
  private void DrawLine(
    int x0,
    int y0,
    int x1,
    int y1
  )
  {
    int dx = System.Math.Abs(x1 - x0);
    // Integer error-term line: dy is negated so that err = dx + dy weighs both axes, and each step
    // moves x, y or both by one.
    int dy = -System.Math.Abs(y1 - y0);
    int sx = x0 < x1 ? 1 : -1;
    int sy = y0 < y1 ? 1 : -1;
    int err = dx + dy;

    while (true)
    {
      DrawPoint(x0, y0);
      // Both end points are plotted, so a zero-length line draws a single dot.
      if (x0 == x1 && y0 == y1)
        break;
      int e2 = err * 2;
      if (e2 >= dy)
      {
        err += dy;
        x0 += sx;
      }
      // Both tests can pass in one step, which gives a diagonal move.
      if (e2 <= dx)
      {
        err += dx;
        y0 += sy;
      }
    }
  }

  /// <summary>
  /// ペンの大きさで点を打つ
  /// </summary>
  private void DrawPoint(
    int x,
    int y
  )
  {
    Color[] buf = GetBuffer(m_page);

    // With pen size 1, each point fills a 3 by 3 square around it; pixels off the page are
    // skipped, so positions outside the image draw only their part inside it, or nothing.
    for (int py = y - MEMO_PEN_SIZE; py <= y + MEMO_PEN_SIZE; py++)
    {
      if (py < 0 || py >= MEMO_HEIGHT)
        continue;
      for (int px = x - MEMO_PEN_SIZE; px <= x + MEMO_PEN_SIZE; px++)
      {
        if (px < 0 || px >= MEMO_WIDTH)
          continue;
        buf[py * MEMO_WIDTH + px] = Color.black;
      }
    }
  }


  /// <summary>
  /// 前のページ
  /// </summary>
  public void OnPrevClick(
  )
  {
    m_scene.CursorSePlay();
    // Adding MEMO_PAGE_NUM before subtracting keeps the result non-negative, so page 0 goes to 9.
    m_page = (m_page + MEMO_PAGE_NUM - 1) % MEMO_PAGE_NUM;
    SetBuffer();
    SetPageText();
  }

  /// <summary>
  /// 次のページ
  /// </summary>
  public void OnNextClick(
  )
  {
    m_scene.CursorSePlay();
    // Page 9 wraps around to 0.
    m_page = (m_page + 1) % MEMO_PAGE_NUM;
    SetBuffer();
    SetPageText();
  }

  /// <summary>
  /// ページを消す
  /// </summary>
  public void OnClearClick(
  )
  {
    m_scene.KetteiSePlay();
    // InitBuffer runs first so clearing works before anything has been drawn.
    InitBuffer();
    ClearBuffer(m_page);
    SetBuffer();
  }

  /// <summary>
  /// 閉じる (保存する)
  /// </summary>
  public void OnCloseClick(
  )
  {
    m_scene.CancelSePlay();

    // Closing always sets the flag and starts both saves, even when nothing was drawn.
    GlobalData.SetMemoSaveFlag();
    m_scene.StartMemoSave();
    m_scene.StartGameSave();

    m_window.SetActive(false);
  }
}
