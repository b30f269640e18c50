/*
 * Decodes the binary payloads of plugin events: a MemoryStream over the decoded bytes, with
 * readers for little-endian integers, length-prefixed strings and byte arrays, and records built
 * from them in a fixed field order. Each call advances the shared stream position, so callers must
 * read fields in exactly the order they were written.
 */
using System.IO;
using System.Text;

namespace AndroidPlugin
{

	internal class RawStreamReader : MemoryStream
	{
		public RawStreamReader(byte[] input) : base(input)
		{
			
		}
		
		/// <summary>
		/// Convert.FromBase64String throws FormatException for text that is not valid Base64.
		/// </summary>
		public RawStreamReader(string base64) : base(System.Convert.FromBase64String(base64))
		{
			
		}
		
		public bool ReadBoolean()
		{
			return (ReadByte() != 0);
		}

		public int Read()
		{
			return ReadByte();
		}
		
		public short ReadInt16()
		{
			// Low byte first: bytes 0x34, 0x12 give 0x1234 = 4660; the cast to short makes 0xFF,
			// 0xFF read as -1.
			int p1 = ReadByte() & 0xff;
			int p2 = ReadByte() << 8;
			return (short)(p1 | p2);
		}
		
		public int ReadInt32()
		{
			// Little-endian: bytes 1, 2, 0, 0 give 1 + 2*256 = 513.
			int p1 = ReadByte() & 0xff;
			int p2 = ReadByte() << 8;
			int p3 = ReadByte() << 16;
			int p4 = ReadByte() << 24;
			return p1 | p2 | p3 | p4;
		}
		
		public long ReadInt64()
		{
			int p1 = ReadByte() & 0xff;
			int p2 = ReadByte() << 8;
			int p3 = ReadByte() << 16;
			int p4 = ReadByte() << 24;
			int p5 = ReadByte() & 0xff;
			int p6 = ReadByte() << 8;
			int p7 = ReadByte() << 16;
			int p8 = ReadByte() << 24;
			
			// Each 32-bit half goes through uint so that widening to 64 bits does not sign-extend;
			// without it a low half of 0x80000000 would set all of the upper 32 bits. The low half
			// comes first in the stream.
			uint l0 = (uint)(p1 | p2 | p3 | p4);
			uint l1 = (uint)(p5 | p6 | p7 | p8);
			return (((long)l1) << 32) | l0;
		}

		public ulong ReadUInt64()
		{
			int p1 = ReadByte() & 0xff;
			int p2 = ReadByte() << 8;
			int p3 = ReadByte() << 16;
			int p4 = ReadByte() << 24;
			int p5 = ReadByte() & 0xff;
			int p6 = ReadByte() << 8;
			int p7 = ReadByte() << 16;
			int p8 = ReadByte() << 24;
			
			uint l0 = (uint)(p1 | p2 | p3 | p4);
			uint l1 = (uint)(p5 | p6 | p7 | p8);
			return (((ulong)l1) << 32) | l0;
		}
		
		public string ReadString()
		{
			// The length is a 4-byte prefix counting UTF-8 bytes, not characters; zero or negative
			// gives an empty string and reads nothing more.
			int length = ReadInt32();
			if (length > 0)
			{
				byte[] buff = new byte[length];
				Read(buff, 0, length);
				return Encoding.UTF8.GetString(buff);
			}
			return string.Empty;
		}
		
		public byte[] ReadByteArray()
		{
			int length = ReadInt32();
			return ReadBytes(length);
		}
		
		public byte[] ReadBytes(int size)
		{
			// A size of zero or less returns null, not an empty array, and reads nothing.
			if (size > 0)
			{
				byte[] buff = new byte[size];
				Read(buff, 0, size);
				return buff;
			}
			return null;
		}
		
		public Alerts.Alert ReadAlert()
		{
			Alerts.Alert obj = new Alerts.Alert();
			obj.time = ReadInt64();
			obj.title = ReadString();
			obj.content = ReadString();
			obj.trackPage = ReadString();
			return obj;
		}
		
		public GameServices.Achievements.Achievement ReadAchievement()
		{
			GameServices.Achievements.Achievement obj = new GameServices.Achievements.Achievement();
			obj.id = ReadString();
			obj.name = ReadString();
			obj.description = ReadString();
			obj.type = (GameServices.Achievements.Achievement.Type)ReadInt32();
			obj.state = (GameServices.Achievements.Achievement.State)ReadInt32();
			// Step counts are present only for incremental achievements; other types leave them at
			// their defaults.
			if (obj.type == GameServices.Achievements.Achievement.Type.TYPE_INCREMENTAL)
			{
				obj.totalSteps = ReadInt32();
				obj.currentSteps = ReadInt32();
			}
			return obj;
		}

		public GameServices.Events.Event ReadEvent()
		{
			GameServices.Events.Event obj = new GameServices.Events.Event();
			obj.id = ReadString();
			obj.name = ReadString();
			obj.description = ReadString();
			obj.value = ReadInt64();
			return obj;
		}	
		
		public GameServices.Requests.GameRequest ReadGameRequest()
		{
			GameServices.Requests.GameRequest obj = new GameServices.Requests.GameRequest();
			obj.status = (GameServices.Requests.Status)ReadInt32();
			obj.type = (GameServices.Requests.Type)ReadInt32();
			obj.requestId = ReadString();
			obj.creationTimestamp = ReadInt64();
			obj.expirationTimestamp = ReadInt64();
			obj.data = ReadByteArray();
			obj.mine = ReadBoolean();
			return obj;
		}
		
		public GameServices.Leaderboards.Score ReadScore()
		{
			GameServices.Leaderboards.Score obj = new GameServices.Leaderboards.Score();
			obj.displayRank = ReadString();
			obj.displayScore = ReadString();
			obj.scoreHolderDisplayName = ReadString();
			obj.scoreHolderHiResImageUrl = ReadString();	
			obj.scoreHolderIconImageUrl = ReadString();
			obj.scoreTag = ReadString();
			obj.timestampMillis = ReadInt64();
			obj.mine = ReadBoolean();
			return obj;
		}
		
		public GameServices.Quests.Quest ReadQuest()
		{
			GameServices.Quests.Quest obj = new GameServices.Quests.Quest();
			obj.id = ReadString();
			obj.name = ReadString();
			obj.description = ReadString();
			// type is stored as the raw integer, unlike state, which is cast to its enum.
			obj.type = ReadInt32();
			obj.state = (GameServices.Quests.Quest.State)ReadInt32();
			obj.isEndingSoon = ReadBoolean();
			obj.startTimeStamp = ReadInt64();
			obj.endTimeStamp = ReadInt64();
			obj.acceptedTimeStamp = ReadInt64();
			// Each quest carries exactly one milestone, read inline right after the quest's
			// timestamps.
			GameServices.Quests.Milestone m = new GameServices.Quests.Milestone();
			m.milestoneId = ReadString();
			m.eventId = ReadString();
			m.state = (GameServices.Quests.Milestone.State)ReadInt32();
			m.targetProgress = ReadInt64();
			m.currentProgress = ReadInt64();
			m.reward = ReadByteArray();
			obj.currentMilestone = m;
			return obj;
		}
	}
}
