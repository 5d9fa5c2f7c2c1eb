/*
 * Declares the records the plugin keeps for each head, each remote speaker and each scheduled
 * action, and PolyBuilder, which builds a flat-shaded faceted mesh. PolyBuilder's shape methods
 * (Ellipsoid, Box, Pyramid, Octa and Berry) all pass each face through Tri. Tri fixes the face's
 * winding against a reference center and appends three unshared vertices, one face normal and
 * atlas UVs. Each triangle goes to either the main or the glow index list, so the mesh can carry
 * two submeshes. Ellipsoid and Berry reuse unit-sphere triangle lists that Ico builds once per
 * subdivision level and caches statically.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using UnityEngine;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    private class HeadRec
    {
        public Transform t;
        public MeshFilter mf;
        public float dur;
        public bool wasNear;
        public Vector3 lastPos;
        public ItemStand stand;
        public float wallSign;
        public bool hasBase;
        public bool logged;
        public Vector3 baseLocal;

        /// <summary>
        /// True only while text is nonempty and less than dur seconds have passed since start; the
        /// -99 default for start keeps a fresh record silent.
        /// </summary>
        public bool Speaking()
        { return text.Length > 0 && Time.time - start < dur; }

        public int frame = -1;
        public string text = "";
        public float start = -99f, lastBye = -99f;
        public BlipState blip = new BlipState();
    }

    private class RemoteRec
    {
        public int seq;
        public float dur;
        public string text = "";
        public float start = -99f;
        public BlipState blip = new BlipState();
    }

    private class Sched { public int kind; public HeadRec head; public string key; public string text; public float at; }

    private class PolyBuilder
    {
        /// <summary>
        /// Shared by every builder for the life of the process, and the lists it returns are
        /// reused, so callers only read them.
        /// </summary>
        private static Dictionary<int, List<Vector3[]>> icoCache = new Dictionary<int, List<Vector3[]>>();

        public List<Vector3> verts = new List<Vector3>();
        public List<Vector3> norms = new List<Vector3>();
        public List<Vector2> uvs = new List<Vector2>();
        public List<int> main = new List<int>();
        public List<int> glow = new List<int>();

        /// <summary>
        /// Each triangle gets its own three vertices and a single face normal, which gives hard
        /// facets. If the normal points toward center, the winding and the normal are flipped, so
        /// center must lie inside the shape.
        /// </summary>
        public void Tri(Vector3 a, Vector3 b, Vector3 c, int color, Vector3 center, bool isGlow)
        {
            Vector3 n = Vector3.Cross(b - a, c - a);
            // Zero-area triangles are dropped; without this, len below could be zero and the
            // division would fail.
            if (n.sqrMagnitude < 1e-12f) return;
            Vector3 ctr = (a + b + c) / 3f;
            if (Vector3.Dot(n, ctr - center) < 0f)
            { Vector3 t = b; b = c; c = t; n = -n; }
            n.Normalize();
            int s = verts.Count;
            verts.Add(a); verts.Add(b); verts.Add(c);
            norms.Add(n); norms.Add(n); norms.Add(n);
            // Lays the triangle flat in 2D, with a at the origin, b at (len, 0) along e1 and c at
            // (xc, h).
            Vector3 dab = b - a;
            float len = dab.magnitude; Vector3 e1 = dab / len;
            Vector3 e2 = c - a;
            float xc = Vector3.Dot(e2, e1);
            float h = (e2 - e1 * xc).magnitude;
            float layMin = Mathf.Min(0f, xc);
            float layMax = Mathf.Max(len, xc);
            float span = Mathf.Max(layMax - layMin, h);
            float pxMeter = TexelsPerMeter;
            // Caps the scale so the flattened triangle spans at most 13.5 texels and fits inside a
            // 16-texel cell. For example, a 0.5 m span that would come out above 13.5 texels uses
            // 27 texels per meter instead.
            if (span * pxMeter > 13.5f) pxMeter = 13.5f / span;
            // Each color index owns a 16-texel-wide cell in a 256-texel atlas, so there are 16
            // colors. The triangle is centered in its cell; for example, color 2 centers at u = 40
            // texels and v = 8.
            float u0 = color * 16f + 8f - (layMin + layMax) * 0.5f * pxMeter;
            float v0 = 8f - h * 0.5f * pxMeter;
            float atlasW = 256f;
            uvs.Add(new Vector2(u0 / atlasW, v0 / 16f));
            uvs.Add(new Vector2((u0 + len * pxMeter) / atlasW, v0 / 16f));
            uvs.Add(new Vector2((u0 + xc * pxMeter) / atlasW, (v0 + h * pxMeter) / 16f));
            List<int> idx = isGlow ? glow : main;
            idx.Add(s); idx.Add(s + 1); idx.Add(s + 2);
        }

        public void Shift(Vector3 d)
        { for (int i = 0; i < verts.Count; i++) verts[i] = verts[i] + d; }

        public void Ellipsoid(Vector3 center, Vector3 radii, int subdiv, int c0, int c1, int every)
        {
            List<Vector3[]> tris = Ico(subdiv);
            for (int i = 0; i < tris.Count; i++)
            {
                Vector3[] t = tris[i];
                Vector3 a = center + Vector3.Scale(t[0], radii);
                Vector3 b = center + Vector3.Scale(t[1], radii);
                Vector3 c = center + Vector3.Scale(t[2], radii);
                // When every > 0, triangles whose index is a multiple of every take c1, so every =
                // 3 colors triangles 0, 3, 6 and so on; when every <= 0, all triangles use c0.
                int col = (every > 0 && i % every == 0) ? c1 : c0;
                Tri(a, b, c, col, center, false);
            }
        }

        public void Box(Vector3 center, Vector3 half, Quaternion rot, int color)
        {
            Vector3[] v = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                // The three low bits of i choose the sign on x, y and z, so corner 5 (binary 101)
                // is (+x, -y, +z).
                float sx = (i & 1) != 0 ? 1f : -1f;
                float sy = (i & 2) != 0 ? 1f : -1f;
                float sz = (i & 4) != 0 ? 1f : -1f;
                v[i] = center + rot * new Vector3(sx * half.x, sy * half.y, sz * half.z);
            }
            // Each row lists one face's four corners, and each face is split into two triangles
            // along its first-to-third diagonal; Tri corrects any inverted winding.
            int[,] quads = { {0,4,6,2},{1,3,7,5},{0,1,5,4},{2,6,7,3},{0,2,3,1},{4,5,7,6} };
            for (int q = 0; q < 6; q++)
            { Tri(v[quads[q,0]],v[quads[q,1]],v[quads[q,2]],color,center,false);
              Tri(v[quads[q,0]],v[quads[q,2]],v[quads[q,3]],color,center,false); }
        }

        public void Pyramid(Vector3 apex, Vector3 baseC, Vector3 ax, float ha, Vector3 bx, float hb, int color)
        {
            Vector3 p00 = baseC - ax * ha - bx * hb;
            Vector3 p10 = baseC + ax * ha - bx * hb;
            Vector3 p11 = baseC + ax * ha + bx * hb;
            Vector3 p01 = baseC - ax * ha + bx * hb;
            // A point 30% of the way from the base to the apex lies inside the solid and serves as
            // the winding reference. Only the four sides are emitted, so the base stays open.
            Vector3 cc = baseC * 0.7f + apex * 0.3f;
            Tri(p00, p10, apex, color, cc, false);
            Tri(p10, p11, apex, color, cc, false);
            Tri(p11, p01, apex, color, cc, false);
            Tri(p01, p00, apex, color, cc, false);
        }

        public void Octa(Vector3 center, Vector3 radii, Quaternion rot, int color, bool isGlow = false)
        {
            // The eight sign combinations produce the eight faces, each joining one tip on each
            // rotated axis.
            for (int sx = -1; sx <= 1; sx += 2)
            for (int sy = -1; sy <= 1; sy += 2)
            for (int sz = -1; sz <= 1; sz += 2)
            {
                Vector3 a = center + rot * new Vector3(sx * radii.x, 0f, 0f);
                Vector3 b = center + rot * new Vector3(0f, sy * radii.y, 0f);
                Vector3 c = center + rot * new Vector3(0f, 0f, sz * radii.z);
                Tri(a, b, c, color, center, isGlow);
            }
        }

        public void Berry(Vector3 pos, float radius, int color)
        {
            foreach (Vector3[] t in Ico(0))
                Tri(pos + t[0] * radius, pos + t[1] * radius, pos + t[2] * radius, color, pos, false);
        }

        private static List<Vector3[]> Ico(int subdiv)
        {
            List<Vector3[]> cached;
            if (icoCache.TryGetValue(subdiv, out cached)) return cached;

            // t is the golden ratio; the points (±1, ±t, 0) and their cyclic permutations are the
            // icosahedron's twelve corners, and they are then projected onto the unit sphere.
            float t = (1f + Mathf.Sqrt(5f)) / 2f;
            Vector3[] vs = new Vector3[]
            {
                new Vector3(-1,t,0), new Vector3(1,t,0), new Vector3(-1,-t,0), new Vector3(1,-t,0),
                new Vector3(0,-1,t), new Vector3(0,1,t), new Vector3(0,-1,-t), new Vector3(0,1,-t),
                new Vector3(t,0,-1), new Vector3(t,0,1), new Vector3(-t,0,-1), new Vector3(-t,0,1)
            };
            for (int i = 0; i < vs.Length; i++) vs[i] = vs[i].normalized;
            int[] ix = {
                0,11,5, 0,5,1, 0,1,7, 0,7,10, 0,10,11,
                1,5,9, 5,11,4, 11,10,2, 10,7,6, 7,1,8,
                3,9,4, 3,4,2, 3,2,6, 3,6,8, 3,8,9,
                4,9,5, 2,4,11, 6,2,10, 8,6,7, 9,8,1
            };
            List<Vector3[]> tris = new List<Vector3[]>();
            for (int i = 0; i < ix.Length; i += 3)
                tris.Add(new Vector3[] { vs[ix[i]], vs[ix[i + 1]], vs[ix[i + 2]] });
            // Each pass splits every triangle into four, using edge midpoints pushed back onto the
            // sphere, so level s yields 20 × 4^s triangles, such as 320 at level 2.
            for (int s = 0; s < subdiv; s++)
            {
                List<Vector3[]> next = new List<Vector3[]>();
                foreach (Vector3[] tri in tris)
                {
                    Vector3 a = tri[0], b = tri[1], c = tri[2];
                    Vector3 ab = ((a + b) * 0.5f).normalized;
                    Vector3 bc = ((b + c) * 0.5f).normalized;
                    Vector3 ca = ((c + a) * 0.5f).normalized;
                    next.Add(new Vector3[] { a, ab, ca });
                    next.Add(new Vector3[] { b, bc, ab });
                    next.Add(new Vector3[] { c, ca, bc });
                    next.Add(new Vector3[] { ab, bc, ca });
                }
                tris = next;
            }
            icoCache[subdiv] = tris;
            return tris;
        }
    }

    private class RemoteView
    {
        public GameObject go;
        public MeshFilter mf;
        public Transform hip;
        public Vector3 lastAnchor;
        public bool anchorValid;
        public float pitch;
        public float roll;
        public float pitchVel;
        public float rollVel;
        public bool faceInit;
        public Quaternion faceRot = Quaternion.identity;
        public int frame = -1;
    }

    private class Src { public string kind, name; public int score; }

    private class InvSnap { public int q; public string name; public int maxQ; public bool gear; }

    private class BlipState { public int shown; public float start = -99f; }
}
