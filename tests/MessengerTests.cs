/*
 * A listener added for an event name fixes that name's signature, so adding or broadcasting with
 * another signature throws; a removed listener stops hearing broadcasts; and REQUIRE_LISTENER
 * makes a broadcast that has no listeners throw.
 */
using System;
using Xunit;

public class MessengerTests : Game
{
	[Fact]
	public void ListenersHearTheirSignatureAndNoOther()
	{
		int heard = 0;
		Callback<int> listener = n => heard += n;
		Messenger<int>.AddListener("Test Event", listener);
		Messenger<int>.Broadcast("Test Event", 3);
		Assert.Equal(3, heard);

		Assert.ThrowsAny<Exception>(() => Messenger.AddListener("Test Event", () => { }));
		Assert.ThrowsAny<Exception>(() => Messenger<string>.Broadcast("Test Event", "x"));

		Messenger<int>.RemoveListener("Test Event", listener);
		Messenger<int>.Broadcast("Test Event", 3);
		Assert.Equal(3, heard);

		Assert.ThrowsAny<Exception>(() => Messenger.Broadcast("Nobody Listens", MessengerMode.REQUIRE_LISTENER));
		Messenger.Broadcast("Nobody Listens");
	}
}
