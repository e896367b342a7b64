using System;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using Xunit;

public class SFSObjectTests
{
	[Fact]
	public void TypedValuesCrossTheWireAndReadBackOnlyAsTheirOwnType()
	{
		SFSObject user = new SFSObject();
		user.PutLong("coin", 1000);
		user.PutIntArray("531", new[] { 3, 4 });
		SFSObject answer = new SFSObject();
		answer.PutUtfString("2", "52");
		answer.PutSFSObject("5", user);
		ISFSObject read = SFSWire.Decode(SFSWire.Encode(answer));
		Assert.Equal("52", read.GetUtfString("2"));
		Assert.Equal(1000L, read.GetSFSObject("5").GetLong("coin"));
		Assert.Equal(new[] { 3, 4 }, read.GetSFSObject("5").GetIntArray("531"));
		Assert.Throws<InvalidCastException>(() => read.GetSFSObject("5").GetInt("coin"));
	}
}
