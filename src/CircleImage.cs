/*
 * Draws a UI Image as a filled circle: the mesh is a fan of triangles around the local origin, and
 * each vertex's UV comes from its position, so the sprite's outer UV area is mapped onto the disc.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleImage : Image
{
    /// <summary>
    /// Number of slices in the fan, which gives 102 vertices and 100 triangles.
    /// </summary>
    private int segement = 100;

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        //顶点计算需要宽高
        var width = rectTransform.rect.width;
        var height = rectTransform.rect.height;
        var scale = 1.0f / 2;
        //uv映射坐标计算需要原始图像区域坐标和宽高
        //使用精灵框图的外边界，以包含整张图片，如果使用内边界会导致部分图像裁剪
        var uv = overrideSprite != null ? UnityEngine.Sprites.DataUtility.GetOuterUV(overrideSprite) : Vector4.zero;
        //总宽和总高
        var uvWidth = uv.z - uv.x;
        var uvHeight = uv.w - uv.y;
        //中心点
        var uvCenter = new Vector2(uv.x + uvWidth * scale, uv.y + uvHeight * scale);
        // UV units per local unit on each axis, so each position offset maps straight to a UV
        // offset from the sprite's center.
        var uvScale = new Vector2(uvWidth / width, uvHeight / height);//uv转化系数
        //半径取宽度的一半
        var radius = width * scale;
        //每段的弧度
        var deltaRadin = 2 * Mathf.PI / segement;
        //生成中心点
        UIVertex center = new UIVertex();
        center.color = color;
        // The disc is centered on the pivot, so it fills the rect only when the pivot is at the
        // middle.
        center.position = Vector3.zero;
        center.uv0 = new Vector2(center.position.x * uvScale.x + uvCenter.x,
            center.position.y * uvScale.y + uvCenter.y);
        vh.AddVert(center);
        //生成顶点
        var count = segement + 1;
        var radian = 0f;
        for (int i = 0; i < count; i++)
        {
            var x = Mathf.Cos(radian) * radius;
            var y = Mathf.Sin(radian) * radius;
            radian += deltaRadin;
            UIVertex circle = new UIVertex();
            circle.color = color;
            circle.position = new Vector2(x, y);
            circle.uv0 = new Vector2(circle.position.x * uvScale.x + uvCenter.x,
                circle.position.y * uvScale.y + uvCenter.y);
            vh.AddVert(circle);
        }
        //生成三角形
        var startIndex = 1;
        for (int i = 0; i < segement; i++)
        {
            // Slice i joins ring vertices i+1 and i+2 with the center at index 0.
            vh.AddTriangle(startIndex, 0, startIndex + 1);
            startIndex++;
        }
    }
}
