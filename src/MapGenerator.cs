using UnityEngine;

/// <summary>
/// Builds the level's maze: map[i, j] is 0 for open floor and 1 for wall, and a wall object stands
/// on each wall cell.
/// </summary>
public class MapGenerator : MonoBehaviour {

    /// <summary>
    /// The size at level 10; GameManager asks for level × max / 10.
    /// </summary>
    public int maxWidth = 30;
    public int maxHeight = 30;
    public GameObject wallPrefab;
    /// <summary>
    /// Share of the walls between two open cells that is opened too, so that the maze has loops
    /// and the player can go around an enemy.
    /// </summary>
    [Range(0, 100)]
    public float porcentagemAtalhos = 15;

    [HideInInspector]
    public int width;
    [HideInInspector]
    public int height;
    public int[,] map;

    public void CreateMap(int width, int height)
    {
        this.width = width;
        this.height = height;
        map = new int[width, height];
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                map[i, j] = 1;
            }
        }
        Cavando(1, 1);
        for (int i = 1; i < width - 1; i++)
        {
            for (int j = 1; j < height - 1; j++)
            {
                // A wall with open cells on both sides, left and right or above and below.
                bool entreCelulas = (i % 2 == 0 && j % 2 == 1 && i + 1 < width - 1) || (i % 2 == 1 && j % 2 == 0 && j + 1 < height - 1);
                if (entreCelulas && Random.Range(0f, 100f) < porcentagemAtalhos)
                {
                    map[i, j] = 0;
                }
            }
        }

        // Same cell-to-world mapping as GameManager uses for coins, player and enemies.
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                if (map[i, j] == 1)
                {
                    Instantiate(wallPrefab,
                                  new Vector3(-(width / 2) + i + 0.5f,
                                              0f,
                                              -(height / 2) + j + 0.5f),
                                  Quaternion.identity);
                }
            }
        }
    }

    /// <summary>
    /// Opens the cell and digs, in random order, to each neighbour two cells away that is still
    /// closed, opening the wall between. Every cell with odd i and j inside the border is opened,
    /// and all open cells are joined.
    /// </summary>
    void Cavando(int i, int j)
    {
        map[i, j] = 0;
        int[] direcoes = { 0, 1, 2, 3 };
        for (int k = 0; k < direcoes.Length; k++)
        {
            int outra = Random.Range(k, direcoes.Length);
            int temp = direcoes[k];
            direcoes[k] = direcoes[outra];
            direcoes[outra] = temp;
        }
        foreach (int direcao in direcoes)
        {
            int di = direcao == 0 ? 2 : direcao == 1 ? -2 : 0;
            int dj = direcao == 2 ? 2 : direcao == 3 ? -2 : 0;
            if (i + di > 0 && i + di < width - 1 && j + dj > 0 && j + dj < height - 1 && map[i + di, j + dj] == 1)
            {
                map[i + di / 2, j + dj / 2] = 0;
                Cavando(i + di, j + dj);
            }
        }
    }
}
