using System.Collections.Generic;
using UnityEngine;

// Lays objects out on a grid between two corners
public class LayoutHelper
{
    // Returns count positions on a grid of at most rows x cols whose outermost positions are the corners.
    // Used rows are centred between the corners; a part-filled row comes first and is centred (the pyramid).
    public static List<Vector2> GridPyramid2DLayoutObjects(int count, Vector2 topLeft, Vector2 bottomRight, int rows, int cols) {
        List<Vector2> positions = new List<Vector2>();
        if (count <= 0) {
            return positions;
        }
        
        // More objects than cells: widen the rows so each one still gets its own position
        if (count > rows * cols) {
            cols = (count + rows - 1) / rows;
        }
        
        float stepX = 0f;
        float stepY = 0f;
        if (cols > 1) {
            stepX = (bottomRight.x - topLeft.x) / (cols - 1);
        }
        if (rows > 1) {
            stepY = (bottomRight.y - topLeft.y) / (rows - 1);
        }
        
        float centreX = (topLeft.x + bottomRight.x) * 0.5f;
        float centreY = (topLeft.y + bottomRight.y) * 0.5f;
        int usedRows = (count + cols - 1) / cols;
        
        for (int row = 0; row < usedRows; row++) {
            int inRow = cols;
            if (row == 0) {
                inRow = count - (usedRows - 1) * cols;
            }
            
            float y = centreY + (row - (usedRows - 1) * 0.5f) * stepY;
            for (int col = 0; col < inRow; col++) {
                positions.Add(new Vector2(centreX + (col - (inRow - 1) * 0.5f) * stepX, y));
            }
        }
        
        return positions;
    }
}
