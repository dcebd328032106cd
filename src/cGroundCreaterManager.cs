/*
 * Builds the endless ground ahead of the player out of factory segments and dresses segments with
 * coins, fuel and magnets. CreateGroundForStart lays six segments at once through
 * CreateNew_WithoutCoroutine. After that, FixedUpdate queues one request when the last segment's
 * end comes within reach of the player. It then works the request off as a state machine with one
 * step per physics tick, so vertex stretching, collider building and item placing are spread over
 * many ticks. Both paths share LastCoordinate, Index and GroundCounter; each finished segment
 * moves LastCoordinate to the joining point and, unless its index was forced, advances the
 * counters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One queued ground build: UseThisIndex makes the factory use Index instead of the manager's
/// counter and leaves both counters untouched; CreateItems enables fuel, magnet and coins.
/// </summary>
public struct cNewGroundRequest
{
    /// <summary>
    /// Idle value held by CurrentOperation between operations: index 0, manager's own index, no
    /// items.
    /// </summary>
    public static cNewGroundRequest Null = new cNewGroundRequest ( 0, false, false );

    public int Index;
    public bool UseThisIndex;
    public bool CreateItems;

    public cNewGroundRequest ( int _Index, bool _UseThisIndex, bool _CreateItems )
    {
        this.Index = _Index;
        this.UseThisIndex = _UseThisIndex;
        this.CreateItems = _CreateItems;
    }
}

public class cGroundCreaterManager : MonoBehaviour
{
     /// <summary>
     /// Z depth given to every gold, fuel and magnet world position.
     /// </summary>
     private int GoldAndFuelZ = 500;

    /// <summary>
    /// Point where the next segment is placed, moved forward at the end of each build.
    /// </summary>
    public Vector3 LastCoordinate;
    /// <summary>
    /// Index handed to the factory for non-forced requests; rises only when a result reports
    /// ChangeIndex, and also scales vertex stretch and gold amount.
    /// </summary>
    private int Index;
    /// <summary>
    /// Counts finished non-forced segments; fuel and magnet spacing is measured against it.
    /// </summary>
    private int GroundCounter;
    /// <summary>
    /// Cursor over odd vertex indices shared by the stretch step (state 2) and the collider step
    /// (state 5); restarts at 1.
    /// </summary>
    private int MeshChangeIndex = 1;
    /// <summary>
    /// How many odd vertices states 2 and 5 handle per tick.
    /// </summary>
    private int MeshChangePartCount = 5;

    /// <summary>
    /// True when no build is running; a new request is only taken while it is true.
    /// </summary>
    private bool IsOperationComplete;
    /// <summary>
    /// Current step of the FixedUpdate state machine, 0 to 13.
    /// </summary>
    private int OperationState;
	/// <summary>
	/// Guards against taking a second request from the queue before the current one is reset.
	/// </summary>
	private bool IsCurrentOperationSetted;
    cNewGroundRequest CurrentOperation = cNewGroundRequest.Null;

    /// <summary>
    /// Per-operation scratch values from here down, all reset when a build finishes.
    /// </summary>
    private cCreateGround_Result CreateGround_Result;
    private Vector3[] Points;
    private Vector2[] ColliderPointList;
    private float Inc;
    private cFreeMeshController CurrentFreeMeshController;
    private MeshFilter mMeshFilter;
    private List<cNewGroundRequest> OperationQueue;
    private int GoldIndex;
    /// <summary>
    /// Each mesh is split into two halves for coins, and GoldPartNoInSameMesh says which half is
    /// being filled (1 or 2).
    /// </summary>
    private int TotalPartCountInSameMesh = 2;
    private int GoldPartNoInSameMesh = 1;
    /// <summary>
    /// Compared with Index divided by the ground count in state 1.
    /// </summary>
    private int MessageLevel = 1;
    private float OffsetY;
    private EdgeCollider2D mEdgeCollider2D;

    /// <summary>
    /// Coins of each value still to place in the current half; GoldCount is how many slots are
    /// filled.
    /// </summary>
    private int Gold_500;
    private int Gold_100;
    private int Gold_25;
    private int Gold_5;
    private int GoldCount;

    /// <summary>
    /// Sets every field to the same values the end-of-build reset uses, and puts LastCoordinate
    /// 10000 units up.
    /// </summary>
    void Start ()
    {
        this.OperationQueue             = new List<cNewGroundRequest>();
        this.Index                      = 0;

        this.GroundCounter              = 0;

        this.LastCoordinate             = new Vector3 ( 0f, 10000f, 0f );

        this.IsOperationComplete        = false;

        this.OperationState             = 0;
		this.IsCurrentOperationSetted   = false;

		this.CurrentOperation = cNewGroundRequest.Null;
        
        this.CreateGround_Result        = cCreateGround_Result.Null;

        this.Points                     = null;
        this.ColliderPointList          = null;

        this.Inc                        = 0f;

        this.CurrentFreeMeshController  = null;

        this.MeshChangeIndex            = 1;

        
        this.mEdgeCollider2D            = null;

        this.OffsetY                    = 0f;


        this.Gold_500                   = 0;
        this.Gold_100                   = 0;
        this.Gold_25                    = 0;
        this.Gold_5                     = 0;
        this.GoldCount                  = 0;

        this.GoldIndex                  = 0;
        this.GoldPartNoInSameMesh       = 1;

        this.MessageLevel               = 1;
    }

    /// <summary>
    /// Lays six segments immediately: two forced to index 0 without moving the counters, one
    /// without items, three with items. Setting IsOperationComplete afterwards lets FixedUpdate
    /// enqueue and take requests.
    /// </summary>
    public void CreateGroundForStart ()
    {
        this.CreateNew_WithoutCoroutine ( 0, true, false  );
        this.CreateNew_WithoutCoroutine ( 0, true, false );
        this.CreateNew_WithoutCoroutine ( 0, false, false);
        this.CreateNew_WithoutCoroutine ( 0, false, true );
        this.CreateNew_WithoutCoroutine ( 0, false, true );
        this.CreateNew_WithoutCoroutine ( 0, false, true );
        this.IsOperationComplete = true;
    }

    /// <summary>
    /// Three blocks run in order each tick: enqueue when ground runs short, take the next request,
    /// then advance the state machine by exactly one step.
    /// </summary>
    void FixedUpdate ()
    {
        // Keeps three segment lengths of ground ahead of the car, asking for one segment at a time
        // once the last one is laid.
        if ( this.IsOperationComplete == true && this.OperationQueue.Count == 0 && GameGraph.Player != null && this.LastCoordinate.x - GameGraph.Player.transform.position.x < GameGraph.GroundFactory.GroundPrefabsLength () * 100 * 3 )
        {
            // The request queued here is taken by the next block and started (state 0) in this
            // same tick.
            this.CreateNewGround ( 0, false, true );
        }

        // Takes the oldest request; IsOperationComplete goes false so nothing else is taken until
        // state 13 or the no-vertex branch resets it.
        if ( this.IsOperationComplete == true && this.OperationQueue.Count > 0 && this.IsCurrentOperationSetted == false )
        {
            this.IsOperationComplete = false;

            this.OperationState = 0;
            this.IsCurrentOperationSetted = true;

            this.CurrentOperation = this.OperationQueue[0];
            this.OperationQueue.RemoveAt ( 0 );
        }

        // The else-if chain runs only one branch per call; for results without ChangeVertice only
        // state 0 and the final state-1 branch ever match.
        if ( this.IsOperationComplete == false )
        {
            if ( this.OperationState == 0 )
            {
                // State 0 asks the factory for a segment at LastCoordinate.
                this.CreateGround_Result = cCreateGround_Result.Null;

                // A forced request uses its own index; otherwise the manager's running Index is
                // used.
                if ( this.CurrentOperation.UseThisIndex == true )
                {
                    this.CreateGround_Result = GameGraph.GroundFactory.CreateGround( this.LastCoordinate, this.CurrentOperation.Index );
                }
                else
                {
                    this.CreateGround_Result = GameGraph.GroundFactory.CreateGround (this.LastCoordinate, this.Index );
                }
                
                this.OperationState++;
            }
            else if ( this.OperationState == 1 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 1 for vertex-changing results: activates the mesh controller, caches the
                // MeshFilter and sizes Points to the vertex count.
                this.CurrentFreeMeshController = this.CreateGround_Result.mGameObject.GetComponent<cFreeMeshController> ();
                this.CurrentFreeMeshController.MySetActive ( true );
                this.mMeshFilter = this.CreateGround_Result.mGameObject.GetComponent<MeshFilter> ();
                this.Points = new Vector3[this.mMeshFilter.mesh.vertexCount];

                // Raises MessageLevel when Index divided by the ground count is 1 and not below
                // MessageLevel, so from its start of 1 it moves to 2 once.
                if ( this.Index / GameGraph.GroundFactory.GetGroundCount() >= this.MessageLevel && this.Index / GameGraph.GroundFactory.GetGroundCount() == 1 )
                {
                    this.MessageLevel++;
                }
                else if ( (this.Index - GameGraph.GroundFactory.GetGroundCount()) / (GameGraph.GroundFactory.GetGroundCount() - GameGraph.GroundFactory.UnRepeatablePrefabCount()) >= (this.MessageLevel-1) && this.Index / GameGraph.GroundFactory.GetGroundCount() > 1 )
                {
                    
                }

                // Stretch factor: with an increment ratio of 0.1 and Index divided by the ground
                // count giving 2, Inc is 1.2; a result of 0 gives 1, which later skips stretching.
                this.Inc = GameGraph.GroundFactory.GetIncrametRatio() * ( this.Index / GameGraph.GroundFactory.GetGroundCount () ) + 1;

                this.OperationState++;
            }
            else if ( this.OperationState == 2 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 2 scales odd vertices by Inc, a few per tick, filling Points; with 200
                // vertices and 5 per tick it takes 20 ticks.
                if ( this.Inc > 1 )
                {
                    for ( int i = 0; i < MeshChangePartCount; i++ )
                    {
                        // Kept so the even neighbour can be moved by the same amount.
                        float old = this.mMeshFilter.mesh.vertices[this.MeshChangeIndex].y;
                        Points[this.MeshChangeIndex] = new Vector3 (     this.mMeshFilter.mesh.vertices[this.MeshChangeIndex].x,
                                                                            this.mMeshFilter.mesh.vertices[this.MeshChangeIndex].y * Inc,
                                                                            this.mMeshFilter.mesh.vertices[this.MeshChangeIndex].z        );

                        // The even vertex below moves by the same delta, keeping the pair's
                        // vertical gap: odd y 10 becomes 12 with Inc 1.2, even y -5 becomes -3.
                        Points[this.MeshChangeIndex-1] = new Vector3 (    this.mMeshFilter.mesh.vertices[this.MeshChangeIndex-1].x,
                                                                            this.mMeshFilter.mesh.vertices[this.MeshChangeIndex-1].y - ( old - Points[this.MeshChangeIndex].y ),
                                                                            this.mMeshFilter.mesh.vertices[this.MeshChangeIndex-1].z    );
                        // Steps to the next odd vertex.
                        this.MeshChangeIndex += 2;

                        // Once past the last vertex the stretch is done, even in the middle of a
                        // batch.
                        if ( this.MeshChangeIndex >= this.mMeshFilter.mesh.vertexCount )
                        {
                            this.OperationState++;
                            break;
                        }
                    }
                }
                else
                {
                    // No stretch when Inc is 1 or less; Points stays unwritten and the mesh keeps
                    // the factory's vertices.
                    this.OperationState++;
                }
            }
            else if ( this.OperationState == 3 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 3 writes the stretched vertices back and updates bounds so culling matches
                // the new shape.
                if ( this.Inc > 1 )
                {
                    this.mMeshFilter.mesh.vertices = this.Points;
                    this.mMeshFilter.mesh.RecalculateBounds ();
                    this.OperationState++;

                    // The collider step reuses the same cursor, so it must start again at vertex
                    // 1.
                    this.MeshChangeIndex = 1;
                }
                else
                {
                    this.OperationState++;
                }
            }
            else if ( this.OperationState == 4 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 4 reuses an existing EdgeCollider2D or adds one.
                this.mEdgeCollider2D = this.CreateGround_Result.mGameObject.GetComponent<EdgeCollider2D> ();
                if ( this.mEdgeCollider2D == null )
                {
                    this.mEdgeCollider2D = this.CreateGround_Result.mGameObject.gameObject.AddComponent<EdgeCollider2D>();
                }

                this.OperationState++;
                this.OffsetY = GameGraph.GroundFactory.GetColliderOffset ();
                // One collider point per odd vertex, so half as many points as vertices.
                this.ColliderPointList = new Vector2[this.mMeshFilter.mesh.vertexCount / 2];
            }
            else if ( this.OperationState == 5 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 5 copies odd vertices into collider points, five per tick.
                for ( int i = 0; i < MeshChangePartCount; i++ )
                {
                    // Odd vertex 1 goes to point 0, 3 to point 1, and so on, each lowered by the
                    // factory's collider offset.
                    ColliderPointList[this.MeshChangeIndex / 2] = new Vector2 ( this.mMeshFilter.mesh.vertices[this.MeshChangeIndex].x, this.mMeshFilter.mesh.vertices[this.MeshChangeIndex].y - this.OffsetY );
                    this.MeshChangeIndex += 2;

                    if ( this.MeshChangeIndex >= this.mMeshFilter.mesh.vertexCount )
                    {
                        this.OperationState++;
                        break;
                    }
                }
            }
            else if ( this.OperationState == 6 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 6 commits the collider, moves the segment to LastCoordinate and shows it.
                this.mEdgeCollider2D.points = this.ColliderPointList;
                this.CreateGround_Result.mGameObject.transform.position = this.LastCoordinate;

                this.OperationState++;

                this.CreateGround_Result.mGameObject.SetActive ( true );
            }
            else if ( this.OperationState == 7 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 7 may drop fuel when items are wanted.
                if ( this.CurrentOperation.CreateItems == true )
                {
                    // Fuel appears when GroundCounter + 1 is a multiple of the fuel ratio, never
                    // on the first segment: with ratio 3 that is counters 2, 5, 8.
                    if ( this.GroundCounter != 0 && ( this.GroundCounter + 1 ) % GameGraph.GroundFactory.GetFuelRatio () == 0 )
                    {
                        // Uses the vertex at a quarter of the array: with 200 vertices, index 49.
                        this.CreateFuel ( 1, 4, this.mMeshFilter.mesh.vertices, GameGraph.GroundFactory );
                    }
                    this.OperationState++;
                }
                else
                {
                    this.OperationState++;
                }
            }

            else if ( this.OperationState == 8 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 8 does the same for magnets with the magnet ratio.
                if ( this.CurrentOperation.CreateItems == true )
                {
                    if ( this.GroundCounter != 0 && ( this.GroundCounter + 1 ) % GameGraph.GroundFactory.GetMagnetRatio () == 0 )
                    {
                        // Uses the vertex at a ninth of the array: with 200 vertices, 200/9 = 22,
                        // so index 21.
                        this.CreateMagnet ( 1, 9, this.mMeshFilter.mesh.vertices, GameGraph.GroundFactory );
                    }
                    this.OperationState++;
                }
                else
                {
                    // Without items the coin states 9-12 are skipped.
                    this.OperationState = 13;
                }

            }
            else if ( this.OperationState == 9 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 9 works out the coins for the first half.
                this.GoldIndex = 0;

                // Gold grows with the horizontal gap to the last vertex, a bonus of 500 per
                // remaining half, and Index: gap 1000, one half remaining, Index 4, ratio 1 gives
                // (1000 + 500) / 10 + 20 = 170.
                float gold = ( ( Mathf.Abs ( this.LastCoordinate.x - this.mMeshFilter.mesh.vertices[this.mMeshFilter.mesh.vertexCount - 1].x ) + (this.TotalPartCountInSameMesh-this.GoldPartNoInSameMesh) * 500 ) / 10f + this.Index * 5 ) * GameGraph.GroundFactory.GetGoldRatio ();
                float MaximumGold = 7000;

                if ( gold > MaximumGold )
                {
                    gold = MaximumGold;
                }

                // Greedy split from the largest coin down, dropping any remainder under 5: 170
                // gives 0×500, 1×100, 2×25, 4×5, seven coins.
                this.Gold_500 = (int)gold / 500;
                this.Gold_100 = (int)(gold - this.Gold_500 * 500) / 100;
                this.Gold_25 = (int)(gold - ( this.Gold_500 * 500 + this.Gold_100*100)) / 25;
                this.Gold_5 = (int)(gold - (this.Gold_500 * 500 + this.Gold_100 * 100 + this.Gold_25 * 25)) / 5;

                this.GoldCount = this.Gold_5 + this.Gold_25 + this.Gold_100 + this.Gold_500;

                // At most 14 coins, two rows of seven; coins beyond the cap are never placed.
                if ( this.GoldCount > 14 )
                {
                    this.GoldCount = 14;
                }

                this.OperationState++;
            }
            else if ( this.OperationState == 10 && this.CreateGround_Result.ChangeVertice == true )
            {
                // Slot GoldIndex maps to row i and column j of the 7-wide grid.
                int i = this.GoldIndex / 7;
                int j = this.GoldIndex - i * 7;

                // Column j steps back four vertices from the end of the half: with 200 vertices
                // and half 1 the indices are 99, 95, … 75.
                Vector3 GoldPosition = new Vector3 (  this.mMeshFilter.mesh.vertices[this.mMeshFilter.mesh.vertexCount/this.TotalPartCountInSameMesh*this.GoldPartNoInSameMesh - (1 + j * 4 ) ].x, 
                                                        this.LastCoordinate.y + this.mMeshFilter.mesh.vertices[this.mMeshFilter.mesh.vertexCount/this.TotalPartCountInSameMesh*this.GoldPartNoInSameMesh - (1 + j * 4 )].y, 
                                                        0    );
                
                // Largest value remaining is placed first.
                if ( this.Gold_500 > 0 )
                {
                    this.Gold_500--;
                    // Each row sits 20 units above the previous one, starting 22 above the surface
                    // less the collider offset.
                    this.CreateGold( GoldTypes.Gold_500, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20*i );
                }
                else if (this.Gold_100 > 0)
                {
                    this.Gold_100--;
                    this.CreateGold(GoldTypes.Gold_100, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20*i );
                }
                else if (this.Gold_25 > 0)
                {
                    this.Gold_25--;
                    this.CreateGold(GoldTypes.Gold_25, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20 * i );
                }
                else if (this.Gold_5 > 0)
                {
                    this.Gold_5--;
                    this.CreateGold(GoldTypes.Gold_5, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20 * i );
                }

                // Counts up even when no coin was left, so a GoldCount of 0 still spends one tick
                // here before moving on.
                this.GoldIndex ++;

                if ( this.GoldIndex >= this.GoldCount )
                {
                    this.OperationState++;
                    // Switches to the second half for states 11 and 12.
                    this.GoldPartNoInSameMesh ++;
                }
            }
            else if ( this.OperationState == 11 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 11 repeats the gold calculation for half 2.
                this.GoldIndex = 0;

                // With GoldPartNoInSameMesh at 2 the per-half bonus term is 0.
                float gold = ( ( Mathf.Abs ( this.LastCoordinate.x - this.mMeshFilter.mesh.vertices[this.mMeshFilter.mesh.vertexCount - 1].x ) + (this.TotalPartCountInSameMesh-this.GoldPartNoInSameMesh) * 500 ) / 10f + this.Index * 5 ) * GameGraph.GroundFactory.GetGoldRatio ();
                float MaximumGold = 7000;

                if ( gold > MaximumGold )
                {
                    gold = MaximumGold;
                }

                this.Gold_500 = (int)gold / 500;
                this.Gold_100 = (int)(gold - this.Gold_500 * 500) / 100;
                this.Gold_25 = (int)(gold - ( this.Gold_500 * 500 + this.Gold_100*100)) / 25;
                this.Gold_5 = (int)(gold - (this.Gold_500 * 500 + this.Gold_100 * 100 + this.Gold_25 * 25)) / 5;

                this.GoldCount = this.Gold_5 + this.Gold_25 + this.Gold_100 + this.Gold_500;

                if ( this.GoldCount > 14 )
                {
                    this.GoldCount = 14;
                }

                this.OperationState++;
            }
            else if ( this.OperationState == 12 && this.CreateGround_Result.ChangeVertice == true )
            {
                int i = this.GoldIndex / 7;
                int j = this.GoldIndex - i * 7;

                // For half 2 the columns run 199, 195, … 175 with 200 vertices.
                Vector3 GoldPosition = new Vector3 (  this.mMeshFilter.mesh.vertices[this.mMeshFilter.mesh.vertexCount/this.TotalPartCountInSameMesh*this.GoldPartNoInSameMesh - (1 + j * 4 ) ].x, 
                                                        this.LastCoordinate.y + this.mMeshFilter.mesh.vertices[this.mMeshFilter.mesh.vertexCount/this.TotalPartCountInSameMesh*this.GoldPartNoInSameMesh - (1 + j * 4 )].y, 
                                                        0    );
                
                if ( this.Gold_500 > 0 )
                {
                    this.Gold_500--;
                    this.CreateGold( GoldTypes.Gold_500, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20*i );
                }
                else if (this.Gold_100 > 0)
                {
                    this.Gold_100--;
                    this.CreateGold(GoldTypes.Gold_100, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20*i );
                }
                else if (this.Gold_25 > 0)
                {
                    this.Gold_25--;
                    this.CreateGold(GoldTypes.Gold_25, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20 * i );
                }
                else if (this.Gold_5 > 0)
                {
                    this.Gold_5--;
                    this.CreateGold(GoldTypes.Gold_5, this.LastCoordinate, GoldPosition, 22f - GameGraph.GroundFactory.GetColliderOffset() + 20 * i );
                }

                this.GoldIndex ++;

                if ( this.GoldIndex >= this.GoldCount )
                {
                    this.OperationState++;

                    // Back to half 1 for the next segment.
                    this.GoldPartNoInSameMesh = 1;
                    
                }
            }
            else if ( this.OperationState == 13 && this.CreateGround_Result.ChangeVertice == true )
            {
                // State 13 moves LastCoordinate to where the next segment joins.
                if ( this.CreateGround_Result.Invers == false )
                {
                    // x shifts by the negated x of vertex 1 plus 0.01, and y rises by that
                    // vertex's y, read after any stretch.
                    this.LastCoordinate.x = this.LastCoordinate.x - ( this.mMeshFilter.mesh.vertices[1].x + 0.01f );
                    this.LastCoordinate.y = this.LastCoordinate.y + this.mMeshFilter.mesh.vertices[1].y;
                    this.LastCoordinate.z = 0;
                }
                else
                {
                    // Inverted results take vertex 199 as the joining point instead.
                    this.LastCoordinate.x = this.LastCoordinate.x - ( this.mMeshFilter.mesh.vertices[199].x + 0.01f );
                    this.LastCoordinate.y = this.LastCoordinate.y + this.mMeshFilter.mesh.vertices[199].y;
                    this.LastCoordinate.z = 0;
                }

                // Forced requests leave Index and GroundCounter alone.
                if ( this.CurrentOperation.UseThisIndex == false )
                {
                   if ( this.CreateGround_Result.ChangeIndex == true )
                    {
                        this.Index ++;
                    }
                    this.GroundCounter ++;
                }


                // Clears all per-operation state so FixedUpdate can take the next request.
                this.IsOperationComplete = true;
                this.OperationState = 0;
				this.IsCurrentOperationSetted = false;

                this.CurrentOperation = cNewGroundRequest.Null;

                this.CreateGround_Result    = cCreateGround_Result.Null;

                this.Points                 = null;
                this.ColliderPointList      = null;

                this.Inc                    = 0f;

                this.CurrentFreeMeshController = null;
                this.MeshChangeIndex            = 1;
        
                this.mEdgeCollider2D            = null;

                this.OffsetY                    = 0f;


                this.Gold_500                   = 0;
                this.Gold_100                   = 0;
                this.Gold_25                    = 0;
                this.Gold_5                     = 0;
                this.GoldCount                  = 0;

                this.GoldIndex                  = 0;
                this.GoldPartNoInSameMesh       = 1;
            }
            else if ( this.OperationState == 1  && this.CreateGround_Result.ChangeVertice == false )
            {
                // Results that need no vertex work finish in state 1: the factory's own end point
                // becomes LastCoordinate.
                this.LastCoordinate = this.CreateGround_Result.LastCoordinate;
                this.CreateGround_Result.mGameObject.SetActive ( true );

                if ( this.CurrentOperation.UseThisIndex == false )
                {
                    if ( this.CreateGround_Result.ChangeIndex == true )
                    {
                        this.Index ++;
                    }
                    this.GroundCounter ++;

                }

                this.IsOperationComplete = true;
                this.OperationState = 0;
				this.IsCurrentOperationSetted = false;

				this.CurrentOperation = cNewGroundRequest.Null;
                this.CreateGround_Result    = cCreateGround_Result.Null;

                this.Points                 = null;
                this.ColliderPointList      = null;

                this.Inc                    = 0f;

                this.CurrentFreeMeshController = null;
                this.MeshChangeIndex            = 1;
        
                this.mEdgeCollider2D            = null;

                this.OffsetY                    = 0f;


                this.Gold_500                   = 0;
                this.Gold_100                   = 0;
                this.Gold_25                    = 0;
                this.Gold_5                     = 0;
                this.GoldCount                  = 0;

                this.GoldIndex                  = 0;
                this.GoldPartNoInSameMesh       = 1;
            }
        }
    }

    /// <summary>
    /// Only queues; FixedUpdate builds it later, one request at a time in arrival order.
    /// </summary>
    public void CreateNewGround ( int _Index, bool _UseThisIndex, bool _CreateItems )
    {
        this.OperationQueue.Add ( new cNewGroundRequest ( _Index, _UseThisIndex, _CreateItems ) );
    }

    /// <summary>
    /// Picks the last vertex of the given part (part 1 of 4 with 200 vertices is index 49) and
    /// places fuel 27 units up, less the collider offset.
    /// </summary>
    public void CreateFuel ( int _PartNoInSameMesh, int _TotalPartCountInSameMesh, Vector3[] _Points, cBaseGroundFactory _GroundFactory )
    {
        this.CreateFuel ( this.LastCoordinate, new Vector3 ( _Points[_Points.Length/_TotalPartCountInSameMesh*_PartNoInSameMesh-1].x, this.LastCoordinate.y + _Points[_Points.Length/_TotalPartCountInSameMesh*_PartNoInSameMesh-1].y, 0 ), 27 - GameGraph.GroundFactory.GetColliderOffset () );
    }

    public void CreateFuel ( Vector3 _Pos, Vector2 _Vertex1, float _OffsetY )
    {
        // World x subtracts the vertex x from the segment origin; y already includes
        // LastCoordinate.y from the caller.
        Vector3 WorldPosition = new Vector3 ( _Pos.x - _Vertex1.x, _Vertex1.y + _OffsetY, this.GoldAndFuelZ );
        FuelPooling.Manager.CreateFuel ( WorldPosition );
    }

    /// <summary>
    /// Same placement as CreateFuel but fed to the magnet pool.
    /// </summary>
    public void CreateMagnet ( int _PartNoInSameMesh, int _TotalPartCountInSameMesh, Vector3[] _Points, cBaseGroundFactory _GroundFactory )
    {
        this.CreateMagnet ( this.LastCoordinate, new Vector3 ( _Points[_Points.Length/_TotalPartCountInSameMesh*_PartNoInSameMesh-1].x, this.LastCoordinate.y + _Points[_Points.Length/_TotalPartCountInSameMesh*_PartNoInSameMesh-1].y, 0 ), 27 - GameGraph.GroundFactory.GetColliderOffset () );
    }

    public void CreateMagnet( Vector3 _Pos, Vector2 _Vertex1, float _OffsetY)
    {
        Vector3 WorldPosition = new Vector3(_Pos.x - _Vertex1.x, _Vertex1.y + _OffsetY, this.GoldAndFuelZ );
        MagnetPooling.Manager.CreateMagnet(WorldPosition);
    }

    /// <summary>
    /// Loop form of states 9 and 10 for one half, placing every coin in one call.
    /// </summary>
    public void CreateGolds_WithoutCoroutine ( int _GoldPartNoInSameMesh, int _TotalPartCountInSameMesh, Vector3[] _Points, cBaseGroundFactory _GroundFactory )
    {
        float gold = ( ( Mathf.Abs ( this.LastCoordinate.x - _Points[_Points.Length - 1].x ) + (_TotalPartCountInSameMesh-_GoldPartNoInSameMesh) * 500 ) / 10f + Index * 5 ) * _GroundFactory.GetGoldRatio ();
        float MaximumGold = 7000;
        if ( gold > MaximumGold )
        {
            gold = MaximumGold;
        }

        // These locals shadow the coin-count fields, so the state machine's counts are left
        // untouched.
        int Gold_500 = (int)gold / 500;
        int Gold_100 = (int)(gold - Gold_500 * 500) / 100;
        int Gold_25 = (int)(gold - ( Gold_500 * 500 + Gold_100*100)) / 25;
        int Gold_5 = (int)(gold - (Gold_500 * 500 + Gold_100 * 100 + Gold_25 * 25)) / 5;

        int GoldCount = Gold_5 + Gold_25 + Gold_100 + Gold_500;

        if ( GoldCount > 14 )
        {
            GoldCount = 14;
        }

        // Same 7-wide grid as state 10: j is the row, l the column.
        for ( int i = 0; i < GoldCount; i++ )
        {
            int j = i / 7;
            int l = i - j * 7;

            Vector3 GoldPosition = new Vector3 (    _Points[_Points.Length/_TotalPartCountInSameMesh*_GoldPartNoInSameMesh - (1 + l * 4 ) ].x, 
            this.LastCoordinate.y + _Points[_Points.Length/_TotalPartCountInSameMesh*_GoldPartNoInSameMesh - (1 + l * 4 )].y, 
                0    );
                
            if ( Gold_500 > 0 )
            {
                Gold_500--;
                this.CreateGold( GoldTypes.Gold_500, this.LastCoordinate, GoldPosition, 22f - _GroundFactory.GetColliderOffset() + 20 * j );
            }
            else if (Gold_100 > 0)
            {
                Gold_100--;
                this.CreateGold(GoldTypes.Gold_100, this.LastCoordinate, GoldPosition, 22f - _GroundFactory.GetColliderOffset() + 20 * j );
            }
            else if (Gold_25 > 0)
            {
                Gold_25--;
                this.CreateGold(GoldTypes.Gold_25, this.LastCoordinate, GoldPosition, 22f - _GroundFactory.GetColliderOffset() + 20 * j );
            }
            else if (Gold_5 > 0)
            {
                Gold_5--;
                this.CreateGold(GoldTypes.Gold_5, this.LastCoordinate, GoldPosition, 22f - _GroundFactory.GetColliderOffset() + 20 * j );
            }
        }
    }

    /// <summary>
    /// Turns a ground-relative vertex into a world position at GoldAndFuelZ and takes a coin of the
    /// given type from the gold pool.
    /// </summary>
    public void CreateGold ( cGoldType _GoldType, Vector3 _Pos, Vector2 _Vertex1, float _OffsetY )
    {
        Vector3 WorldPosition = new Vector3 ( _Pos.x - _Vertex1.x, _Vertex1.y + _OffsetY, GoldAndFuelZ );
        GoldPooling.Manager.CreateGold ( _GoldType, WorldPosition );
    }

    /// <summary>
    /// Builds a whole segment in one call: stretch, coins and fuel, mesh write, collider,
    /// placement, then LastCoordinate and counter updates.
    /// </summary>
    public void CreateNew_WithoutCoroutine( int _Index, bool _UseThisIndex, bool _CreateItems )
    {
        cCreateGround_Result CreateGround_Result = cCreateGround_Result.Null;
        if ( _UseThisIndex == true )
        {
            CreateGround_Result = GameGraph.GroundFactory.CreateGround( this.LastCoordinate, _Index );
        }
        else
        {
            CreateGround_Result = GameGraph.GroundFactory.CreateGround( this.LastCoordinate, this.Index );
        }

        
        
        
        if ( CreateGround_Result.ChangeVertice == true )
        {
            cFreeMeshController CurrentFreeMeshController = CreateGround_Result.mGameObject.GetComponent<cFreeMeshController>();
            CurrentFreeMeshController.MySetActive( true );
            MeshFilter mMeshFilter = CreateGround_Result.mGameObject.GetComponent<MeshFilter> ();
            Vector3[] Points = new Vector3[mMeshFilter.mesh.vertexCount];

            // Uses the manager's Index even when the request forces another index.
            float Inc = GameGraph.GroundFactory.GetIncrametRatio () * ( this.Index / GameGraph.GroundFactory.GetGroundCount () ) + 1;

            // Unlike state 2, the loop runs even when Inc is 1, so Points is always fully copied
            // before being written back.
            for ( int i = 1; i < mMeshFilter.mesh.vertexCount; i+=2 )
            {
                float old = mMeshFilter.mesh.vertices[i].y;
                Points[i] = new Vector3 (     mMeshFilter.mesh.vertices[i].x,
                                                    mMeshFilter.mesh.vertices[i].y * Inc,
                                                    mMeshFilter.mesh.vertices[i].z        );

                Points[i-1] = new Vector3 (    mMeshFilter.mesh.vertices[i-1].x,
                                                    mMeshFilter.mesh.vertices[i-1].y - ( old - Points[i].y ),
                                                    mMeshFilter.mesh.vertices[i-1].z    );
            }

            // Coins for both halves and fuel, but no magnet; positions come from Points and the
            // LastCoordinate before it moves.
            if ( _CreateItems == true )
            {
                CreateGolds_WithoutCoroutine ( 1, this.TotalPartCountInSameMesh, Points, GameGraph.GroundFactory );
                CreateGolds_WithoutCoroutine ( 2, this.TotalPartCountInSameMesh, Points, GameGraph.GroundFactory );

                if ( this.GroundCounter != 0 && ( this.GroundCounter + 1 ) % GameGraph.GroundFactory.GetFuelRatio () == 0 )
                {
                    this.CreateFuel ( 1, 4, Points, GameGraph.GroundFactory );
                }
            }

            // Writes the stretched vertices into the mesh and updates its bounds.
            mMeshFilter.mesh.vertices = Points;
            mMeshFilter.mesh.RecalculateBounds ();


            // Collider is built from the updated mesh, offset by the factory's collider offset.
            GroundEdgeColliderFinder.BuildCollider_WithoutCoroutine ( CreateGround_Result.mGameObject, GameGraph.GroundFactory.GetColliderOffset() );




            // Placement uses LastCoordinate before it is advanced below.
            CreateGround_Result.mGameObject.transform.position = this.LastCoordinate;

        
            // Same join rule as state 13: vertex 1 normally, vertex 199 for inverted results.
            if ( CreateGround_Result.Invers == false )
            {
                this.LastCoordinate.x = this.LastCoordinate.x - ( mMeshFilter.mesh.vertices[1].x + 0.01f );
                this.LastCoordinate.y = this.LastCoordinate.y + mMeshFilter.mesh.vertices[1].y;
                this.LastCoordinate.z = 0;
            }
            else
            {
                this.LastCoordinate.x = this.LastCoordinate.x - ( mMeshFilter.mesh.vertices[199].x + 0.01f );
                this.LastCoordinate.y = this.LastCoordinate.y + mMeshFilter.mesh.vertices[199].y;
                this.LastCoordinate.z = 0;
            }
                
        }
        else
        {
            // No vertex work: the factory's end point becomes LastCoordinate directly.
            this.LastCoordinate = CreateGround_Result.LastCoordinate;
            CreateGround_Result.mGameObject.SetActive ( true );
        }

       // Same counter rule as the state machine: forced requests change neither counter.
       if ( _UseThisIndex == false )
        {
            if ( CreateGround_Result.ChangeIndex == true )
            {
                this.Index ++;
            }
            this.GroundCounter ++;
        }

    }
}
