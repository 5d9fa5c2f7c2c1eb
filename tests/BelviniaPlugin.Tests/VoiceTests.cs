// Rules of the voice reader: wav files in the BelviniaVoice folder are decoded by hand to mono
// clips; files it cannot use are skipped, and one that breaks the reader is logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Belvinia.Tests
{
    public class VoiceTests : HostTest
    {
        static byte[] Raw(Array a) { var b = new byte[Buffer.ByteLength(a)]; Buffer.BlockCopy(a, 0, b, 0, b.Length); return b; }

        static (string, byte[]) Fmt(short format, short channels, short rate, short bits) { return ("fmt ", Raw(new short[] { format, channels, rate, 0, 0, 0, 0, bits })); }

        static byte[] Riff(params (string id, byte[] body)[] chunks)
        {
            var b = new List<byte>(Encoding.ASCII.GetBytes("RIFF\0\0\0\0WAVE"));
            foreach (var c in chunks)
            {
                b.AddRange(Encoding.ASCII.GetBytes(c.id));
                b.AddRange(BitConverter.GetBytes(c.body.Length));
                b.AddRange(c.body);
                if (c.body.Length % 2 == 1) b.Add(0);
            }
            return b.ToArray();
        }

        // Writes the files beside the plug-in, has it read them, and returns its clips by name.
        Dictionary<string, AudioClip> Load(params (string name, byte[] data)[] files)
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(BelviniaPlugin).Assembly.Location), "BelviniaVoice");
            Directory.CreateDirectory(folder);
            try
            {
                foreach (var f in files) File.WriteAllBytes(Path.Combine(folder, f.name), f.data);
                Set("voiceLoaded", false);
                Call("LoadVoiceFiles");
            }
            finally { Directory.Delete(folder, true); }
            return Get<List<object>>("voiceClips").Cast<AudioClip>().ToDictionary(c => c.name);
        }

        static float[] Samples(AudioClip c) { var s = new float[c.samples]; c.GetData(s, 0); return s; }

        [Fact]
        public void EachBitDepthIsDecodedAndMixedDownToMono()
        {
            var clips = Load(
                // Stereo frames are the mean of their channels.
                ("s16.wav", Riff(Fmt(1, 2, 8000, 16), ("data", Raw(new short[] { 16384, 0, -32768, -32768 })))),
                // 8-bit is unsigned around 128; an odd-sized chunk before the data is stepped over with its pad byte.
                ("u8.wav", Riff(Fmt(1, 1, 11025, 8), ("LIST", new byte[3]), ("data", new byte[] { 0, 128, 192 }))),
                ("s24.wav", Riff(Fmt(1, 1, 8000, 24), ("data", new byte[] { 0, 0, 0x40, 0, 0, 0xC0 }))),
                ("f32.wav", Riff(Fmt(3, 1, 8000, 32), ("data", Raw(new float[] { 0.25f, -0.75f })))),
                ("i32.wav", Riff(Fmt(1, 1, 8000, 32), ("data", Raw(new int[] { 1 << 30 })))),
                // No fmt chunk: 16-bit mono at 22050 Hz.
                ("nofmt.wav", Riff(("LIST", new byte[16]), ("data", Raw(new short[] { 8192 })))));
            Assert.Equal(6, clips.Count);
            Assert.All(clips.Values, c => Assert.Equal(1, c.channels));
            Assert.Equal(new[] { 0.25f, -1f }, Samples(clips["s16.wav"]));
            Assert.Equal(new[] { -1f, 0f, 0.5f }, Samples(clips["u8.wav"]));
            Assert.Equal(11025, clips["u8.wav"].frequency);
            Assert.Equal(new[] { 0.5f, -0.5f }, Samples(clips["s24.wav"]));
            Assert.Equal(new[] { 0.25f, -0.75f }, Samples(clips["f32.wav"]));
            Assert.Equal(new[] { 0.5f }, Samples(clips["i32.wav"]));
            Assert.Equal(new[] { 0.25f }, Samples(clips["nofmt.wav"]));
            Assert.Equal(22050, clips["nofmt.wav"].frequency);
            Assert.Contains("Belvinia voice: loaded 6 wav file(s) from BelviniaVoice", log.ToString());
        }

        [Fact]
        public void FilesItCannotUseAreSkippedAndABrokenOneIsLogged()
        {
            byte[] claimsMore = Riff(Fmt(1, 1, 100, 8), ("data", new byte[4]));
            BitConverter.GetBytes(1000).CopyTo(claimsMore, claimsMore.Length - 8);
            var clips = Load(
                // Five seconds at 100 Hz is the most it takes.
                ("five.wav", Riff(Fmt(1, 1, 100, 8), ("data", new byte[500]))),
                ("long.wav", Riff(Fmt(1, 1, 100, 8), ("data", new byte[501]))),
                // A data size past the end of the file is cut to what was written.
                ("short.wav", claimsMore),
                ("rifx.wav", Encoding.ASCII.GetBytes("RIFX").Concat(claimsMore.Skip(4)).ToArray()),
                ("nodata.wav", Riff(Fmt(1, 1, 8000, 16), ("LIST", new byte[40]))),
                ("4bit.wav", Riff(Fmt(1, 1, 8000, 4), ("data", new byte[40]))),
                // A fmt chunk cut short makes the reader throw; that file alone is dropped.
                ("broken.wav", Riff(("LIST", new byte[20]), ("fmt ", new byte[4]))));
            Assert.Equal(new[] { "five.wav", "short.wav" }, clips.Keys.OrderBy(k => k));
            Assert.Equal(500, clips["five.wav"].samples);
            Assert.Equal(4, clips["short.wav"].samples);
            string warned = Assert.Single(log.ToString().Split('\n'), l => l.Contains("could not read"));
            Assert.StartsWith("[Warning:Belvinia] Belvinia could not read ", warned);
            Assert.Contains("broken.wav: ", warned);
            Assert.Contains("loaded 2 wav file(s)", log.ToString());
        }
    }
}
