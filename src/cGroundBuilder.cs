/*
 * Places ground pieces one after another from LastCoordinate, using the current
 * GameGraph.GroundFactory for prefabs and tuning. For a modifiable piece, it scales the mesh
 * vertices by a level factor, scatters coins and sometimes fuel over them, writes the mesh back,
 * builds the collider, and computes the next coordinate from vertex 1; fixed pieces take the
 * coordinate the factory supplies instead. CreateNew does this as a coroutine that can pause
 * between steps, while CreateNew_WithoutCoroutine does the same steps at once. Index chooses the
 * factory entry, and GroundCounter paces fuel.
 */
using System.Collections;
using UnityEngine;
        public class cGroundBuilder : Object
        {
            /// <summary>
            /// Origin for the next piece; item placement reads it before it is advanced past the
            /// piece being built.
            /// </summary>
            Vector3 LastCoordinate;

            /// <summary>
            /// Factory entry index, advanced only when the factory reports ChangeIndex; it also
            /// sets the height level.
            /// </summary>
            int Index;
            /// <summary>
            /// Count of pieces built in sequence; it drives fuel spacing.
            /// </summary>
            int GroundCounter;
            public // Constructor Class
                cGroundBuilder(Vector3 _Coordinate)

            {
                LastCoordinate = _Coordinate;
            }
            static public int GoldAndFuelZ = 500;
            /// <summary>
            /// With _UseThisIndex, the given index is built once and Index and GroundCounter stay
            /// unchanged; _UseWait inserts _WaitSecond pauses between steps.
            /// </summary>
            public IEnumerator CreateNew(MonoBehaviour _Owner, int _Index, bool _UseThisIndex, bool _CreateItems, bool _UseWait, float _WaitSecond)
            {
                cCreateGround_Result CreateGround_Result = new cCreateGround_Result();
                if (_UseThisIndex)
                {
                    CreateGround_Result = GameGraph.GroundFactory.CreateGround(LastCoordinate, _Index);
                }
                else
                {
                    CreateGround_Result = GameGraph.GroundFactory.CreateGround(LastCoordinate, Index);
                }
                if (CreateGround_Result.ChangeVertice)
                {
                    cFreeMeshController FreeMeshController = CreateGround_Result.mGameObject.GetComponent<cFreeMeshController>();
                    FreeMeshController.MySetActive(true);

                    MeshFilter MeshFilter = CreateGround_Result.mGameObject.GetComponent<MeshFilter>();
                    // Scratch copy of the vertices; the mesh itself stays unchanged until the
                    // write below.
                    Vector3[] Points = new Vector3[MeshFilter.mesh.vertexCount];
                    // The level factor uses the builder's own Index even when _Index is given,
                    // with integer division: Land with 27 entries, ratio 0.5 and Index 30 gives
                    // 0.5 * 1 + 1 = 1.5.
                    float Inc = (GameGraph.GroundFactory.GetIncrametRatio() * (Index / GameGraph.GroundFactory.GetGroundCount()) + 1);
                    if (_UseWait)
                    {
                        yield return new WaitForSeconds(_WaitSecond);
                    }
                    // Vertices come in pairs: the odd one is scaled by Inc and the even one
                    // shifted by the same amount, which keeps the gap inside each pair. Example:
                    // an odd y of 10 with Inc 1.5 becomes 15, and an even y of -20 becomes -15.
                    // This assumes an even vertex count; otherwise the last slot of Points stays
                    // zero.
                    for (int i = 1; i < MeshFilter.mesh.vertexCount; i += 2)
                    {
                        float LastY = MeshFilter.mesh.vertices[i].y;
                        Points[i] = new Vector3(MeshFilter.mesh.vertices[i].x, MeshFilter.mesh.vertices[i].y * Inc, MeshFilter.mesh.vertices[i].z);
                        Points[i - 1] = new Vector3(MeshFilter.mesh.vertices[i - 1].x, MeshFilter.mesh.vertices[i - 1].y - (LastY - Points[i].y), MeshFilter.mesh.vertices[i - 1].z);
                        if (_UseWait)
                        {
                            yield return new WaitForSeconds(_WaitSecond);
                        }
                    }
                    if (_UseWait)
                    {
                        yield return new WaitForSeconds(_WaitSecond);
                    }
                    if (_CreateItems)
                    {
                        // Coins go over the two halves of the mesh, ending at the vertex len/2 - 1
                        // and at the last vertex.
                        yield return CreateGolds(1, 2, Points, GameGraph.GroundFactory, _UseWait, _WaitSecond);
                        yield return CreateGolds(2, 2, Points, GameGraph.GroundFactory, _UseWait, _WaitSecond);
                        // Fuel comes every GetFuelRatio pieces: ratio 3 fires at counters 2, 5 and
                        // 8; counter 0 is excluded, which matters only for ratio 1.
                        if (GroundCounter != 0 && (GroundCounter + 1) % GameGraph.GroundFactory.GetFuelRatio() == 0)
                        {
                            // Fuel sits over the vertex at a quarter of the mesh.
                            CreateFuel(1, 4, Points, GameGraph.GroundFactory);
                        }
                    }
                    if (_UseWait)
                    {
                        yield return new WaitForSeconds(_WaitSecond);
                    }
                    // Points are written back only after the items are placed, because the items
                    // read Points and not the mesh.
                    MeshFilter.mesh.vertices = Points;
                    if (_UseWait)
                    {
                        yield return new WaitForSeconds(_WaitSecond);
                    }
                    MeshFilter.mesh.RecalculateBounds();
                    if (_UseWait)
                    {
                        yield return new WaitForSeconds(_WaitSecond);
                    }
                    // The collider is built from the reshaped mesh, so this must follow the vertex
                    // write; the coroutine finishes before the piece is moved.
                    yield return _Owner.StartCoroutine(GroundEdgeColliderFinder.BuildCollider(CreateGround_Result.mGameObject, GameGraph.GroundFactory.GetColliderOffset(), _UseWait, _WaitSecond));
                    // The piece is moved into place only after its collider exists.
                    CreateGround_Result.mGameObject.transform.position = LastCoordinate;

                    // The next origin subtracts vertex 1's x plus a 0.01 gap and adds its y, with
                    // z reset to 0: an origin of (2100, 10050) and vertex 1 at (-1000, 30) give
                    // (3099.99, 10080, 0).
                    LastCoordinate = new Vector3(LastCoordinate.x - (MeshFilter.mesh.vertices[1].x + 0.01f), LastCoordinate.y + MeshFilter.mesh.vertices[1].y, 0);

                }
                else
                {
                    // Fixed pieces already got their next coordinate from the factory, so they
                    // only need enabling.
                    LastCoordinate = CreateGround_Result.LastCoordinate;
                    CreateGround_Result.mGameObject.SetActive(true);
                }
                // Index advances only on ChangeIndex, so a multi-part entry is requested again;
                // GroundCounter counts every sequential piece.
                if (!_UseThisIndex)
                {
                    if (CreateGround_Result.ChangeIndex)
                    {
                        Index++;
                    }
                    GroundCounter++;
                }
            }
            /// <summary>
            /// Same steps as CreateNew but without pauses, finishing within a single call.
            /// </summary>
            public void CreateNew_WithoutCoroutine(int _Index, bool _UseThisIndex, bool _CreateItems)
            {
                cCreateGround_Result CreateGround_Result = new cCreateGround_Result();
                if (_UseThisIndex)
                {
                    CreateGround_Result = GameGraph.GroundFactory.CreateGround(LastCoordinate, _Index);
                }
                else
                {
                    CreateGround_Result = GameGraph.GroundFactory.CreateGround(LastCoordinate, Index);
                }
                if (CreateGround_Result.ChangeVertice)
                {
                    cFreeMeshController FreeMeshController = CreateGround_Result.mGameObject.GetComponent<cFreeMeshController>();
                    FreeMeshController.MySetActive(true);

                    MeshFilter MeshFilter = CreateGround_Result.mGameObject.GetComponent<MeshFilter>();
                    Vector3[] Points = new Vector3[MeshFilter.mesh.vertexCount];
                    float Inc = (GameGraph.GroundFactory.GetIncrametRatio() * (Index / GameGraph.GroundFactory.GetGroundCount()) + 1);

                    for (int i = 1; i < MeshFilter.mesh.vertexCount; i += 2)
                    {
                        float LastY = MeshFilter.mesh.vertices[i].y;
                        Points[i] = new Vector3(MeshFilter.mesh.vertices[i].x, MeshFilter.mesh.vertices[i].y * Inc, MeshFilter.mesh.vertices[i].z);
                        Points[i - 1] = new Vector3(MeshFilter.mesh.vertices[i - 1].x, MeshFilter.mesh.vertices[i - 1].y - (LastY - Points[i].y), MeshFilter.mesh.vertices[i - 1].z);
                    }
                    if (_CreateItems)
                    {
                        CreateGolds_WithoutCoroutine(1, 2, Points, GameGraph.GroundFactory);
                        CreateGolds_WithoutCoroutine(2, 2, Points, GameGraph.GroundFactory);
                        if (GroundCounter != 0 && (GroundCounter + 1) % GameGraph.GroundFactory.GetFuelRatio() == 0)
                        {
                            CreateFuel(1, 4, Points, GameGraph.GroundFactory);
                        }
                    }
                    MeshFilter.mesh.vertices = Points;
                    MeshFilter.mesh.RecalculateBounds();
                    // The collider is built synchronously from the reshaped mesh.
                    GroundEdgeColliderFinder.BuildCollider_WithoutCoroutine(CreateGround_Result.mGameObject, GameGraph.GroundFactory.GetColliderOffset());
                    CreateGround_Result.mGameObject.transform.position = LastCoordinate;

                    LastCoordinate = new Vector3(LastCoordinate.x - (MeshFilter.mesh.vertices[1].x + 0.01f), LastCoordinate.y + MeshFilter.mesh.vertices[1].y, 0);

                }
                else
                {
                    LastCoordinate = CreateGround_Result.LastCoordinate;
                    CreateGround_Result.mGameObject.SetActive(true);
                }
                if (!_UseThisIndex)
                {
                    if (CreateGround_Result.ChangeIndex)
                    {
                        Index++;
                    }
                    GroundCounter++;

                }
            }
            /// <summary>
            /// Height level of the current Index: Road with nine entries at Index 20 gives 2.
            /// </summary>
            public int GetModifyLevel()
            {
                return (Index / GameGraph.GroundFactory.GetGroundCount());
            }
            /// <summary>
            /// Uses the vertex at (len / total) * part - 1, for example index 49 for 200 points and
            /// part 1 of 4, and raises it by LastCoordinate.y plus 20.
            /// </summary>
            public void CreateFuel(int _PartNoInSameMesh, int _TotalPartCountInSameMesh, Vector3[] _Points, cBaseGroundFactory _GroundFactory)
            {
                CreateFuel(LastCoordinate, new Vector3(_Points[((_Points.Length / _TotalPartCountInSameMesh) * _PartNoInSameMesh) - 1].x, LastCoordinate.y + _Points[((_Points.Length / _TotalPartCountInSameMesh) * _PartNoInSameMesh) - 1].y, 0), 20);
            }
            /// <summary>
            /// x mirrors the ground placement, origin x minus vertex x; z is fixed at 100.
            /// </summary>
            public void CreateFuel(Vector3 _Pos, Vector2 _Vertex1, float _OffsetY)
            {
                Vector3 Coordinate = new Vector3(_Pos.x - (_Vertex1.x), _Vertex1.y + _OffsetY, 100);
                FuelPooling.Manager.CreateFuel(Coordinate);
            }
            public void CreateGolds_WithoutCoroutine(int _GoldPartNoInSameMesh, int _TotalPartCountInSameMesh, Vector3[] _Points, cBaseGroundFactory _GroundFactory)
            {
                
                // Coin value is the horizontal span from LastCoordinate.x to the last vertex
                // divided by 10, plus 5 per Index, times the gold ratio. A span of 3100 with Index
                // 4 on Land gives 310 + 20 = 330.
                float Gold = ((Mathf.Abs(LastCoordinate.x - _Points[_Points.Length - 1].x) / 10) + (Index * 5)) * _GroundFactory.GetGoldRatio();
                
                float MaxGold = 7000;
                if (Gold > MaxGold)
                {
                    Gold = MaxGold;
                }
                // Greedy split into denominations, largest first, dropping any remainder under 5:
                // 330 becomes three 100s, one 25 and one 5.
                int Gold_500 = (((int)Gold / (500)));
                int Gold_100 = (((int)Gold - Gold_500 * 500) / (100));
                int Gold_25 = (((int)Gold - (Gold_500 * 500 + Gold_100 * 100)) / (25));
                int Gold_5 = (((int)Gold - (Gold_500 * 500 + Gold_100 * 100 + Gold_25 * 25)) / (5));
                int GoldCount = Gold_5 + Gold_25 + Gold_100 + Gold_500;
                // At most 14 coins, in two rows of 7; because the loop spends large coins first,
                // the cap drops small ones: 2495 splits into 15 coins and loses one 5.
                if (GoldCount > 14)
                {
                    GoldCount = 14;
                }
                for (int i = 0; i < GoldCount; i++)
                {
                    // Row 0 sits 15 above its vertex and row 1 sits 35 above; each column steps 4
                    // vertices back, so i = 9 is row 1, column 2, at vertex (len / total) * part -
                    // 9. Column 6 reaches 25 below (len / total) * part, so that product must be
                    // at least 25.
                    int Row = i / 7;
                    int Column = i - Row * 7;
                    Vector3 GoldCoordinate = new Vector3(_Points[((_Points.Length / _TotalPartCountInSameMesh) * _GoldPartNoInSameMesh) - (1 + (Column * 4))].x, LastCoordinate.y + _Points[((_Points.Length / _TotalPartCountInSameMesh) * _GoldPartNoInSameMesh) - (1 + (Column * 4))].y, 0);
                    if (Gold_500 > 0)
                    {
                        Gold_500--;
                        CreateGold(GoldTypes.Gold_500, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    else if (Gold_100 > 0)
                    {
                        Gold_100--;
                        CreateGold(GoldTypes.Gold_100, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    else if (Gold_25 > 0)
                    {
                        Gold_25--;
                        CreateGold(GoldTypes.Gold_25, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    else if (Gold_5 > 0)
                    {
                        Gold_5--;
                        CreateGold(GoldTypes.Gold_5, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }

                }
            }
            /// <summary>
            /// Same coin placement as CreateGolds_WithoutCoroutine, optionally pausing after each
            /// coin.
            /// </summary>
            public IEnumerator CreateGolds(int _GoldPartNoInSameMesh, int _TotalPartCountInSameMesh, Vector3[] _Points, cBaseGroundFactory _GroundFactory, bool _UseWait, float _WaitSecond)
            {
                float Gold = ((Mathf.Abs(LastCoordinate.x - _Points[_Points.Length - 1].x) / 10) + (Index * 5)) * _GroundFactory.GetGoldRatio();
                float MaxGold = 7000;
                if (Gold > MaxGold)
                {
                    Gold = MaxGold;
                }
                int Gold_500 = (((int)Gold / (500)));
                int Gold_100 = (((int)Gold - Gold_500 * 500) / (100));
                int Gold_25 = (((int)Gold - (Gold_500 * 500 + Gold_100 * 100)) / (25));
                int Gold_5 = (((int)Gold - (Gold_500 * 500 + Gold_100 * 100 + Gold_25 * 25)) / (5));
                int GoldCount = Gold_5 + Gold_25 + Gold_100 + Gold_500;
                if (GoldCount > 14)
                {
                    GoldCount = 14;
                }
                for (int i = 0; i < GoldCount; i++)
                {
                    int Row = i / 7;
                    int Column = i - Row * 7;
                    Vector3 GoldCoordinate = new Vector3(_Points[((_Points.Length / _TotalPartCountInSameMesh) * _GoldPartNoInSameMesh) - (1 + (Column * 4))].x, LastCoordinate.y + _Points[((_Points.Length / _TotalPartCountInSameMesh) * _GoldPartNoInSameMesh) - (1 + (Column * 4))].y, 0);
                    if (Gold_500 > 0)
                    {
                        Gold_500--;
                        CreateGold(GoldTypes.Gold_500, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    else if (Gold_100 > 0)
                    {
                        Gold_100--;
                        CreateGold(GoldTypes.Gold_100, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    else if (Gold_25 > 0)
                    {
                        Gold_25--;
                        CreateGold(GoldTypes.Gold_25, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    else if (Gold_5 > 0)
                    {
                        Gold_5--;
                        CreateGold(GoldTypes.Gold_5, LastCoordinate, GoldCoordinate, 15 + 20 * Row);
                    }
                    if (_UseWait)
                    {
                        yield return new WaitForSeconds(_WaitSecond);
                    }
                }
            }
            public void CreateGold(cGoldType _GoldType, Vector3 _Pos, Vector2 _Vertex1, float _OffsetY)
            {
                // Same x convention as the ground; coins get a z of 100.
                Vector3 Coordinate = new Vector3(_Pos.x - (_Vertex1.x), _Vertex1.y + _OffsetY, 100);
                GoldPooling.Manager.CreateGold(_GoldType, Coordinate);
            }
        }
