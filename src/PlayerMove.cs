/*
 * Walks the robot tile by tile along a path from the Seeker to the tile under the TileIndicator,
 * spending energy per tile and applying tile effects. MoveToTarget is a coroutine: it requests a
 * path, waits until OnPathComplete fills path, then steers the CharacterController from waypoint
 * to waypoint with the camera locked on the robot. At each waypoint reached, the robot either
 * advances, paying one energy, or ends the walk where a stopping effect or an empty battery is
 * found, and that tile's effects run. At the end it snaps the robot onto the end tile at height 0
 * and shows the interact panel if that tile holds an interactable object.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake fetches this PlayerController to read and spend energy.
/// </summary>
[RequireComponent(typeof(PlayerController))]
public class PlayerMove : MonoBehaviour
{    
    Seeker seeker;
    CharacterController controller;

    public float speed = 1;

    public bool pathReady = false;

    //The calculated path
    int currentWaypoint = 0;
    /// <summary>
    /// Set by OnPathComplete. MoveToTarget waits while it is null and clears it after each finished
    /// or failed move.
    /// </summary>
    public Path path;

    /// <summary>
    /// Distance in world units at which a waypoint counts as reached.
    /// </summary>
    public float nextWaypointDistance = 0.1f;

    public TileIndicator tileIndicator;

    public Transform target;

    Animator animator;

    public Transform model;
        
    PlayerController playerController;

    private void Awake()
    {
        seeker = GetComponent<Seeker>();
        controller = GetComponent<CharacterController>();
        playerController = GetComponent<PlayerController>();
    }

    private void Start()
    {
        // Read in Start, not Awake, because TileManager.playerController is only set during
        // PlayerController's Awake.
        animator = TileManager.playerController.animator;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Seeker callback. An errored path is kept too, so that MoveToTarget ends the move.
    /// </summary>
    public void OnPathComplete(Path p)
    {
        if (p.error)
        {
            Debug.Log("Path error : " + p.error.ToString());
            path = p;
        }
        else
        {
            pathReady = true;
            path = p;
            currentWaypoint = 0;
        }
    }

    /// <summary>
    /// Calls Use on each active effect in list order; an effect may change energy or deactivate
    /// itself while doing so.
    /// </summary>
    public void ProcessTileEffects(TileObject tile)
    {
        if (tile.tileEffects.Count > 0)
        {
            foreach (TileEffect t in tile.tileEffects)
            {
                if (t.active)
                {
                    t.Use();
                }
            }
        }
    }

    /// <summary>
    /// True as soon as any active effect has stopsMovement set; inactive effects never stop the
    /// robot.
    /// </summary>
    public bool EffectsStopMovement(TileObject tile)
    {
        if (tile.tileEffects.Count > 0)
        {
            foreach (TileEffect t in tile.tileEffects)
            {
                if (t.stopsMovement && t.active == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public IEnumerator MoveToTarget()
    {        
        // With no energy left, the move does nothing.
        if(playerController.EnergyPoints > 0)
        {
            TileObject targetTile = TileManager.Tiles[tileIndicator.IndicatorPosition];
            // Picking the robot's own tile neither starts a path nor costs energy.
            if (targetTile != TileManager.Tiles[transform.position])
            {
                target = targetTile.transform;
                // The path is computed asynchronously and arrives through OnPathComplete.
                seeker.StartPath(transform.position, target.position, OnPathComplete);

                // One energy is charged for starting the move, before it is known whether a path
                // exists.
                playerController.EnergyPoints--;

                Vector3 endPosition = target.position;

                TileManager.uiController.ShowHideInteractPanel(false);

                bool died = false;

                // Needs path to be null on entry; each finished or failed move clears it, so this
                // waits for the new result.
                while (path == null)
                {
                    yield return null;
                }

                // No way leads there: the robot stays, its energy spent, and the move ends.
                if (path.error)
                {
                    path = null;
                    TileManager.uiController.ShowHideInteractPanel(TileManager.Tiles[transform.position].interactableObject != null);
                    yield break;
                }

                animator.SetBool("Walking", true);

                // Index 0 is skipped and steering begins at index 1.
                currentWaypoint = 1;
                bool reachedEndOfPath = false;

                if (path != null)
                {
                    reachedEndOfPath = false;
                    TileManager.cameraController.lockTarget = transform;
                    TileManager.cameraController.stayLocked = true;
                    while (!reachedEndOfPath)
                    {
                        float distanceToWaypoint = Vector3.Distance(transform.position, path.vectorPath[currentWaypoint]);
                        TileObject currentTile;

                        if (distanceToWaypoint < nextWaypointDistance)
                        {
                            currentTile = TileManager.Tiles[path.vectorPath[currentWaypoint]];

                            // Intermediate waypoint: decide whether to go on. For example, with 3
                            // energy and a four-point path, energy drops to 2 at the request, to 1
                            // past waypoint 1 and to 0 past waypoint 2, and the last leg to
                            // waypoint 3 is still walked.
                            if (currentWaypoint + 1 < path.vectorPath.Count)
                            {
                                if (playerController.EnergyPoints > 0)
                                {
                                    // A stopping tile ends the walk here without charging for
                                    // another step.
                                    if (EffectsStopMovement(currentTile))
                                    {
                                        endPosition = path.vectorPath[currentWaypoint];
                                        reachedEndOfPath = true;
                                    }
                                    else
                                    {
                                        currentWaypoint++;
                                        playerController.EnergyPoints--;
                                    }
                                    // Effects of the reached tile run after the stop decision, so
                                    // a charge here cannot undo a stop.
                                    ProcessTileEffects(currentTile);
                                    if (playerController.EnergyPoints < 1)
                                    {
                                        died = true;
                                    }
                                    // Skips steering for this frame; the loop condition ends the
                                    // walk if a stop was chosen.
                                    yield return null;
                                    continue;
                                }
                                else
                                {

                                    // Out of energy at an intermediate waypoint: this tile's
                                    // effects still apply, and the walk ends here even if they
                                    // recharge the robot.
                                    ProcessTileEffects(currentTile);
                                    if (playerController.EnergyPoints < 1)
                                    {
                                        died = true;
                                    }
                                    endPosition = path.vectorPath[currentWaypoint];
                                    reachedEndOfPath = true;
                                    yield return null;
                                    continue;
                                }                                
                            }
                            // Last waypoint reached: the effects of the target tile apply and the
                            // walk ends.
                            currentTile = TileManager.Tiles[endPosition];
                            ProcessTileEffects(currentTile);
                            if(playerController.EnergyPoints < 1)
                            {
                                died = true;
                            }
                            reachedEndOfPath = true;
                            break;
                        }

                        float speedFactor = reachedEndOfPath ? Mathf.Sqrt(distanceToWaypoint / nextWaypointDistance) : 1f;

                        // SimpleMove takes a velocity in units per second and applies gravity
                        // itself.
                        Vector3 dir = (path.vectorPath[currentWaypoint] - transform.position).normalized;
                        Vector3 velocity = dir * speed * speedFactor;


                        controller.SimpleMove(velocity);                        

                        model.LookAt(path.vectorPath[currentWaypoint]);
                        // Keeps only the yaw so the model does not tilt toward waypoints at
                        // another height.
                        model.rotation = Quaternion.Euler(0, model.eulerAngles.y, 0);
                        yield return null;
                    }

                    TileManager.cameraController.lockTarget = transform;
                    TileManager.cameraController.stayLocked = false;

                    if (reachedEndOfPath)
                    {
                        if(playerController.EnergyPoints < 1)
                        {
                            died = true;
                        }

                        // Snaps onto the end tile at floor height, removing drift left by
                        // steering.
                        transform.position = new Vector3(endPosition.x, 0, endPosition.z);
                        animator.SetBool("Walking", false);                        
                        // Cleared so that the next MoveToTarget waits for a fresh path.
                        path = null;

                        if (TileManager.Tiles[endPosition].interactableObject != null)
                        {
                            TileManager.uiController.ShowHideInteractPanel(true);
                        }
                    }
                }
                yield return null;
            }
        }
    }
}
