// Stand-in for the A* pathfinding package (namespace Pathfinding): a breadth-first search over a grid
// of unit cells, eight neighbours each. walkableCells stands for the graph that the package scans
// from the scene; the host fills it from the level's walkable tiles.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        public static readonly HashSet<Vector2Int> walkableCells = new HashSet<Vector2Int>();

        /// <summary>
        /// Calls back with the cells from start to end at y 0, or with error where no walkable way
        /// reaches end.
        /// </summary>
        public void StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Vector2Int from = Cell(start), to = Cell(end);
            Dictionary<Vector2Int, Vector2Int> cameFrom = new Dictionary<Vector2Int, Vector2Int> { [from] = from };
            Queue<Vector2Int> open = new Queue<Vector2Int>();
            open.Enqueue(from);
            while (open.Count > 0 && !cameFrom.ContainsKey(to))
            {
                Vector2Int cell = open.Dequeue();
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        Vector2Int next = cell + new Vector2Int(dx, dy);
                        if (walkableCells.Contains(next) && !cameFrom.ContainsKey(next))
                        {
                            cameFrom[next] = cell;
                            open.Enqueue(next);
                        }
                    }
                }
            }

            Path path = new Path { error = !cameFrom.ContainsKey(to) };
            for (Vector2Int cell = to; !path.error; cell = cameFrom[cell])
            {
                path.vectorPath.Insert(0, new Vector3(cell.x, 0, cell.y));
                if (cell == from)
                {
                    break;
                }
            }
            callback(path);
        }

        static Vector2Int Cell(Vector3 position) => new Vector2Int((int)Mathf.Round(position.x), (int)Mathf.Round(position.z));
    }
}
