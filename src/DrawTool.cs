/*
 * Draws lines on a RenderTexturePainter at the position of a TriggerPos child, or at the object
 * itself when that child is absent. Awake copies the pen colour and scale to the painter, and
 * ChangeColor and SetErase update them later. With AutoDraw on, Update draws every frame at the
 * object's position flattened to z = 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DrawTool : MonoBehaviour
{
    [Tooltip("如果为null，则使用mainCamera.")]
    public Camera rayCastCamera;
    public RenderTexturePainter PainterCanvas;

    public Color PenColor;
    
    public LayerMask layerMask = ~0;
    public float PenScale = 1;
    [HideInInspector]
    public bool CouldDraw = true;
    [Tooltip("自动根据对象移动轨迹画线")]
    public bool AutoDraw = false;
    Transform _triggerPos;
    bool _isErase = false;
    void Awake()
    {
        // A null rayCastCamera falls back to the main camera; the camera is only used to map the
        // mouse position while erasing.
        if (!rayCastCamera) rayCastCamera = Camera.main;
        PainterCanvas.penColor = PenColor;
        PainterCanvas.brushScale = PenScale;
        _triggerPos = transform.Find("TriggerPos");
        if (_triggerPos == null)
        {
            _triggerPos = transform;
        }
    }
    void Update()
    {
        if (AutoDraw)
        {
            var v3 = transform.position;
            v3.z = 0;
            Draw(v3);
        }
    }
    void Draw(Vector3 position)
    {
        transform.position = position;
        if (!AutoDraw)
        {
            gameObject.SetActive(true);
        }
        PainterCanvas.DrawingLine(_triggerPos.position);//绘制线条   
        if (_isErase)
        {
            Vector3 worldPoint = rayCastCamera.ScreenToWorldPoint(Input.mousePosition);//鼠标点击位置转坐标 对2D游戏忽略z轴
            Collider2D[] cols = Physics2D.OverlapPointAll(worldPoint, layerMask);
            for (int i = 0; i < cols.Length; i++)
            {
            }
        }
    }
    void EndDraw()
    {
        PainterCanvas.EndDraw();
        if (!AutoDraw)
        {
            gameObject.SetActive(false);
        }
    }

    public void ChangeColor(Color color)
    {
        PenColor = color;
        PainterCanvas.penColor = PenColor;
        PainterCanvas.brushScale = PenScale;
    }
    public void SetErase(bool isErase)
    {
        _isErase = isErase;
        PainterCanvas.isErase = isErase;
        // Erasing uses a brush ten times the pen scale, so PenScale 1.5 gives 15; turning erase
        // off restores PenScale.
        PainterCanvas.brushScale = isErase ? PenScale * 10 : PenScale;
    }
}
