/*
 * Loads meshes into g3 structures and changes them in place. Meshes come from a file path or from
 * a string that holds base64 text of gzip data. The string path decodes and decompresses into
 * memory and rewinds, then wraps the buffer in CancellableStream so every read checks the token.
 * It then passes the stream either to the STL parser or to the type-driven stream loader.
 * TransformMeshes applies mirror, rotation, scale and translation in that fixed order, each about
 * the world origin. CenterMesh then moves a single mesh onto the middle of the build plate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Models.Entities;
using Aura2.Aura.Models.Enums;
using g3;

namespace Aura2.Aura.Engine.Util.Services
{
    public class MeshService : IMeshService
    {
        public MeshService()
        {

        }

        /// <summary>
        /// Checks for the file first so a missing path fails with a FileNotFoundException that
        /// names it, before g3 is called. The path doubles as the returned name, and any read code
        /// other than Ok becomes an Exception carrying g3's message and code.
        /// </summary>
        public (string, List<IDeformableMesh>) LoadMesh(string modelPath)
        {
            if (!File.Exists(modelPath))
            {
                throw new FileNotFoundException(@"File not found: " + modelPath);
            }


            DMesh3Builder builder = new DMesh3Builder();
            var readResult = StandardMeshReader.ReadFile(modelPath, new ReadOptions(), builder);
            if (readResult.code != IOCode.Ok)
            {
                throw new Exception($@"{readResult.message} - {readResult.code} - {modelPath}- Load Mesh failed");
            }

            return (modelPath, builder.Meshes.Select(mesh => (IDeformableMesh)mesh).ToList());
        }

        /// <summary>
        /// Gives g3 the enum's name as the format string, since a stream carries no extension. The
        /// returned name is always empty.
        /// </summary>
        public static (string modelName, List<IDeformableMesh> meshes) LoadMesh(Stream modelStream, ModelType modelType)
        {
            DMesh3Builder builder = new DMesh3Builder();
            var readResult = StandardMeshReader.ReadFile(modelStream, modelType.ToString(), new ReadOptions(), builder);
            if (readResult.code != IOCode.Ok)
            {
                throw new Exception($@"{readResult.message} - {readResult.code} - Failed To Load Mesh Type:{modelType}");
            }

            return (modelName: "", builder.Meshes.Select(mesh => (IDeformableMesh)mesh).ToList());
        }

        /// <summary>
        /// Reads STL only, through its own loader rather than the general reader, and returns that
        /// loader's meshes.
        /// </summary>
        private static List<IDeformableMesh> ConvertToMesh(Stream modelStream)
        {
            var rm2 = new StlMeshLoader();

            bool isBinary = g3.Util.IsBinaryStream(modelStream, 100);
            // Rewinds after the binary check so the reader starts at byte 0 whatever the check
            // consumed.
            modelStream.Seek(0, SeekOrigin.Begin);

            IOReadResult result;
            // CurrentCulture is per thread; the finally restores it even when a parse throws, so
            // the caller's thread never stays in the invariant culture.
            var oldCulture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // file parsing takes place in the current culture
                System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                var builder = new DMesh3Builder();
                if (isBinary)
                {
                    // leaveOpen keeps the caller's stream alive when the reader is disposed at the
                    // end of this block.
                    using var binaryReader = new BinaryReader(modelStream, System.Text.Encoding.UTF8, true);
                    result = rm2.Read(binaryReader, new ReadOptions(), builder);
                }
                else
                {
                    using var textReader = new StreamReader(modelStream, System.Text.Encoding.UTF8, true, leaveOpen: true);
                    result = rm2.Read(textReader, new ReadOptions(), builder);
                }
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = oldCulture;
            }

            // The result is checked only after the culture is restored, so this throw runs under
            // the caller's culture.
            if (result.code != IOCode.Ok)
            {
                throw new Exception($@"'{result.code}. {result.message}. From Wiper Parser '{nameof(ConvertToMesh)}'");
            }

            return rm2.Meshes;
        }

        public static List<IDeformableMesh> ConvertStringToMesh(string model)
        {

            return ConvertStringToMesh(model, CancellationToken.None);
        }

        /// <summary>
        /// With no model type the content is parsed as STL.
        /// </summary>
        public static List<IDeformableMesh> ConvertStringToMesh(string model, CancellationToken cancellationToken)
        {

            return ConvertStringToMesh(model, meshStream => ConvertToMesh(meshStream), cancellationToken);

        }

        public static List<IDeformableMesh> ConvertStringToMesh(string model, ModelType modelType)
        {

            return ConvertStringToMesh(model, modelType, CancellationToken.None);
        }

        /// <summary>
        /// The lambda captures modelType and drops the always-empty name from the stream LoadMesh.
        /// </summary>
        public static List<IDeformableMesh> ConvertStringToMesh(string model, ModelType modelType, CancellationToken cancellationToken)
        {
          

            return ConvertStringToMesh(model, meshStream => MeshService.LoadMesh(meshStream, modelType).meshes, cancellationToken);

        }

        /// <summary>
        /// Shared pipeline: base64 text, then gzip bytes, then an uncompressed in-memory stream,
        /// then the parser given by the caller. Convert.FromBase64String throws FormatException on
        /// text that is not valid base64. The token is checked between stages, so cancellation can
        /// surface before decoding, after decompression, during parsing or after it.
        /// </summary>
        private static List<IDeformableMesh> ConvertStringToMesh(string model, Func<Stream, List<IDeformableMesh>> convertStreamToMesh, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            using var base64OutputStream = new MemoryStream();
            using (var base64InputStream = new MemoryStream(Convert.FromBase64String(model)))
            {
                cancellationToken.ThrowIfCancellationRequested();
                using var gzipStream = new GZipStream(base64InputStream, CompressionMode.Decompress, true);
                // Blocks on the async copy so the token reaches the decompression loop;
                // OperationCanceledException propagates from here.
                gzipStream.CopyToAsync(base64OutputStream, cancellationToken).GetAwaiter().GetResult();
                cancellationToken.ThrowIfCancellationRequested();
                gzipStream.Flush();
                gzipStream.Close();
            }

            // The copy leaves the output position at the end, so it must be rewound before
            // parsing.
            base64OutputStream.Seek(0, SeekOrigin.Begin);
            using var binaryStream = new CancellableStream(base64OutputStream, cancellationToken);

            var origMeshes = convertStreamToMesh(binaryStream);
            cancellationToken.ThrowIfCancellationRequested();
            return origMeshes;
        }

        /// <summary>
        /// Mutates each mesh in place. Null parts of the transformation are skipped, and parts run
        /// in the order mirror, rotate, scale, translate.
        /// </summary>
        public static void TransformMeshes(IEnumerable<IDeformableMesh> meshes, ModelTransformation mt)
        {
            foreach (var origMesh in meshes)
            {
                // Mirror
                var mirror = mt.Mirror;
                if (mirror is not null)
                {
                    var maxVertId = origMesh.MaxVertexID;
                    // Vertex ids can have gaps, so ids below MaxVertexID that are not live
                    // vertices are skipped. Mirroring X alone turns (1,2,3) into (-1,2,3). X with
                    // Y gives (-1,-2,3), where the XOR below is false and the winding is left as
                    // is.
                    for (int vid = 0; vid < maxVertId; vid++)
                    {
                        if (origMesh.IsVertex(vid))
                        {
                            Vector3d v = origMesh.GetVertex(vid);
                            if (mirror.X)
                            {
                                v.x = -v.x;
                            }

                            if (mirror.Y)
                            {
                                v.y = -v.y;
                            }

                            if (mirror.Z)
                            {
                                v.z = -v.z;
                            }

                            origMesh.SetVertex(vid, v);
                            if (origMesh.HasVertexNormals)
                            {
                                // Normals are negated on the same axes as the positions so they
                                // stay consistent with the mirrored geometry.
                                Vector3f normal = origMesh.GetVertexNormal(vid);
                                normal.x = mirror.X ? -normal.x : normal.x;
                                normal.y = mirror.Y ? -normal.y : normal.y;
                                normal.z = mirror.Z ? -normal.z : normal.z;
                                origMesh.SetVertexNormal(vid, normal);
                            }
                        }
                    }

                    // Mirroring on one or three axes flips handedness, so triangle winding is
                    // reversed to keep faces pointing outward; none or two axes keep it. Only
                    // DMesh3 and StlSimpleMesh are supported; any other mesh type throws here,
                    // after the vertices have already been moved.
                    if (mirror.X ^ mirror.Y ^ mirror.Z)
                    {
                        if (origMesh is DMesh3)
                        {
                            (origMesh as DMesh3).ReverseOrientation(false);
                        }
                        else if (origMesh is StlSimpleMesh f)
                        {
                            f.ReverseOrientation();
                        }
                        else
                        {
                            throw new Exception("Unhandled mesh type, reverse orientation");
                        }
                    }
                }

                // Rotation
                Rotation rotation = mt.Rotation;
                if (rotation is not null)
                {
                    // Rotation holds its angle in radians already.
                    var angle = rotation.AngleRadians;
                    var axis = new Vector3d(rotation.AxisVector.X, rotation.AxisVector.Y, rotation.AxisVector.Z);
                    // Rotates about the world origin, not the mesh centre, so an off-origin mesh
                    // also moves.
                    MeshTransforms.Rotate(origMesh, new Vector3d(0, 0, 0), new Quaterniond(axis, angle));
                }

                // Scale
                Point3D scale = mt.Scale;
                if (scale is not null)
                {
                    // Scale is per axis about the origin, so positions scale too: with scale
                    // (2,1,1) the vertex (1,0,0) becomes (2,0,0).
                    MeshTransforms.Scale(origMesh, new Vector3d(scale.X, scale.Y, scale.Z), new Vector3d(0, 0, 0));
                }

                // Translarion
                Point3D translate = mt.Translation;
                if (translate is not null)
                {
                    // Translation runs last, so the offset is applied as given and is not rotated
                    // or scaled.
                    MeshTransforms.Translate(origMesh, new Vector3d(translate.X, translate.Y, translate.Z));
                }
            }
        }

        /// <summary>
        /// Starts one thread-pool task per path, so files load in parallel. WhenAll returns results
        /// in the same order as modelPaths, and an empty list yields an empty result. If any load
        /// throws, the await rethrows once every task has finished.
        /// </summary>
        public async Task<List<(string, List<IDeformableMesh>)>> LoadMeshesAsync(List<string> modelPaths)
        {
            List<Task<(string, List<IDeformableMesh>)>> readTasks = [];
            foreach (string path in modelPaths)
            {
                var t = Task.Run(() =>
                {
                    return LoadMesh(path);
                });

                readTasks.Add(t);
            }

            return (await Task.WhenAll(readTasks)).ToList();
        }

        /// <summary>
        /// Stream wrapper that checks the token before and after reads, and before seeks and
        /// position changes. Length, Flush, SetLength and Write pass through without any check.
        /// </summary>
        internal sealed class CancellableStream : Stream
        {
            private readonly Stream _innerStream;
            private readonly CancellationToken _cancellationToken;

            public CancellableStream(Stream innerStream, CancellationToken cancellationToken)
            {
                _innerStream = innerStream;
                _cancellationToken = cancellationToken;
            }

            public override bool CanRead => _innerStream.CanRead;

            public override bool CanSeek => _innerStream.CanSeek;

            public override bool CanWrite => _innerStream.CanWrite;

            public override long Length => _innerStream.Length;

            public override long Position
            {
                get => _innerStream.Position;
                set
                {
                    _cancellationToken.ThrowIfCancellationRequested();
                    _innerStream.Position = value;
                }
            }

            public override void Flush() => _innerStream.Flush();

            public override int Read(byte[] buffer, int offset, int count)
            {
                _cancellationToken.ThrowIfCancellationRequested();

                var readCount = _innerStream.Read(buffer, offset, count);

                // Checks again after the read so a cancellation during a long read is noticed
                // before the caller uses the bytes.
                _cancellationToken.ThrowIfCancellationRequested();

                return readCount;
            }
            public override int Read(Span<byte> buffer)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                var readCount = _innerStream.Read(buffer);
                _cancellationToken.ThrowIfCancellationRequested();
                return readCount;
            }

            /// <summary>
            /// Checks only before the read, because a single byte returns quickly.
            /// </summary>
            public override int ReadByte()
            {
                _cancellationToken.ThrowIfCancellationRequested();
                return _innerStream.ReadByte();
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                _cancellationToken.ThrowIfCancellationRequested();
                return _innerStream.Seek(offset, origin);
            }

            public override void SetLength(long value) => _innerStream.SetLength(value);

            public override void Write(byte[] buffer, int offset, int count)
            => _innerStream.Write(buffer, offset, count);
        }

        /// <summary>
        /// Moves the mesh so its bounding-box centre sits over the plate centre in X and Y and its
        /// lowest point rests on z = 0. A null mesh is ignored. For a 200 by 100 plate with bounds
        /// min (0,0,5) and max (10,20,15), the origin is (5,10,5), the target is (100,50,0) and the
        /// move is (95,40,-5).
        /// </summary>
        public void CenterMesh(IDeformableMesh mesh, double buildPlateWidth, double buildPlateDepth)
        {
            if (mesh is null)
            {
                return;
            }

            Vector3d buildPlateCenter = new Vector3d(buildPlateWidth / 2, buildPlateDepth / 2, 0);
            var bounds = MeshMeasurements.Bounds(mesh);

            Vector3d origin = (bounds.Max + bounds.Min) / 2;
            // The box centre's z is replaced by the minimum so the mesh sits on the plate instead
            // of being half below it.
            origin.z = bounds.Min.z;
            MeshTransforms.Translate(mesh, buildPlateCenter - origin);
        }
    }
}
