/*
 * Parses hand-written JSON with the models' DeserializeJson and reads back the JObject built by
 * the parameters' SerializeJson. This fixes the wire format without any server. The cases cover
 * the result envelope of IsSuccess, ErrorCode and Value, enums read from numbers but written as
 * names, byte arrays carried as base64, and Message's backing-field key names. They also cover how
 * Request filters its messages and dates the last one, and the key casing and null handling of
 * parameter objects.
 */
using System;
using System.Linq;
using GALVANIX.VirtualAssistant.Api.Models;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Bellenex.Tests.Api
{
    public class ModelJsonTests
    {
        [Fact]
        public void UserServiceResult_ReadsTheEnvelopeAndTheUser()
        {
            var result = new UserServiceResult();
            // DeviceType arrives as the number 1 and is read as DeviceType.iOS, so devices are
            // mapped by enum value, not by name.
            result.DeserializeJson(JToken.Parse(@"{ ""IsSuccess"": true, ""Value"": {
                ""UserId"": ""0f8fad5b-d9cb-469f-a165-70867728950e"", ""Email"": ""jane@example.com"",
                ""IsAuthorized"": true, ""PreferedLanguage"": ""French"", ""Devices"": [ { ""DeviceType"": 1, ""DeviceToken"": ""t"" } ] } }"));

            Assert.True(result.IsSuccess);
            Assert.Equal(new Guid("0f8fad5b-d9cb-469f-a165-70867728950e"), result.Value.UserId);
            Assert.True(result.Value.IsAuthorized);
            Assert.Equal("French", result.Value.PreferedLanguage);
            Assert.Equal(DeviceType.iOS, result.Value.Devices.Single().DeviceType);
        }

        [Fact]
        public void UserServiceResult_WithoutValueIsAFailureWithNoUser()
        {
            var result = new UserServiceResult();
            // With no IsSuccess key, IsSuccess stays false. ErrorCode is kept, and a null Value
            // gives a null user rather than an empty one.
            result.DeserializeJson(JToken.Parse(@"{ ""ErrorCode"": ""BadCredentials"", ""Value"": null }"));

            Assert.False(result.IsSuccess);
            Assert.Equal("BadCredentials", result.ErrorCode);
            Assert.Null(result.Value);
        }

        [Fact]
        public void RemoteConfigSet_ReadsTypedValues()
        {
            var result = new RemoteConfigSetServiceResult();
            // Type 1 maps to RemoteConfigType.Boolean. ValueAsBytes arrives as a base64 string and
            // is turned into the byte array that the assertion lists.
            result.DeserializeJson(JToken.Parse(@"{ ""IsSuccess"": true, ""Values"": [
                { ""Key"": ""AppFeedbackEnabled"", ""Values"": [ { ""Type"": 1, ""Value"": ""true"", ""ValueAsBytes"": ""AQI="" } ] } ] }"));

            var value = result.Values.Single().Values.Single();
            Assert.Equal("AppFeedbackEnabled", result.Values.Single().Key);
            Assert.Equal(RemoteConfigType.Boolean, value.Type);
            Assert.Equal(new byte[] { 1, 2 }, value.ValueAsBytes);
        }

        [Fact]
        public void Message_ReadsOnlyBackingFieldKeys()
        {
            var message = new Message();
            // Message keys are read only in their <Name>k__BackingField form. The plain IsRead key
            // is ignored, so IsRead keeps its default of false.
            message.DeserializeJson(JToken.Parse(@"{ ""<Text>k__BackingField"": ""Hello"", ""<FromUserToAgent>k__BackingField"": true, ""IsRead"": true }"));

            Assert.Equal("Hello", message.Text);
            Assert.True(message.FromUserToAgent);
            Assert.False(message.IsRead);
        }

        [Fact]
        public void Request_SkipsFeedbackObjectsAndDatesItsLastMessageNotSentToTheAgent()
        {
            var request = new Request();
            // The Feedback-type message is dropped, which leaves two messages. Of those two, the
            // later one went to the agent, so GetLastMessageDate comes from the earlier one.
            request.DeserializeJson(JToken.Parse(@"{ ""Object"": ""Taxi"", ""Messages"": [
                { ""Type"": ""Text"", ""FromUserToAgent"": false, ""CreationDate"": ""2026-01-02T10:00:00Z"" },
                { ""Type"": ""Text"", ""FromUserToAgent"": true, ""CreationDate"": ""2026-01-03T10:00:00Z"" },
                { ""Type"": ""Feedback"", ""FromUserToAgent"": false, ""CreationDate"": ""2026-01-04T10:00:00Z"" } ] }"));

            Assert.Equal(2, request.Messages.Count);
            Assert.Equal(new DateTime(2026, 1, 2, 10, 0, 0), request.GetLastMessageDate);
        }

        [Fact]
        public void Parameters_SendEnumsByNameAndLeaveOutNullFields()
        {
            // CredentialType is written as its name. The unset Passkey is left out of the JSON
            // entirely. AssistantId is never set but its key is still there, because a Guid is
            // never null.
            var json = new AuthenticateParameters { Email = "jane@example.com", CredentialType = CredentialType.USERNAME_PASSWORD }.SerializeJson(null);

            Assert.Equal("USERNAME_PASSWORD", (string)json["CredentialType"]);
            Assert.Equal("jane@example.com", (string)json["Email"]);
            Assert.Null(json["Passkey"]);
            Assert.NotNull(json["AssistantId"]);
        }

        [Fact]
        public void GetConfigParameters_UseLowerCaseKeys()
        {
            // Unlike AuthenticateParameters, these keys start with a lower-case letter. The
            // DateTime reads back as the same value.
            var json = new GetConfigParameters { UserId = Guid.NewGuid(), ConfigTimeStamp = new DateTime(2026, 1, 1) }.SerializeJson(null);

            Assert.NotNull(json["userId"]);
            Assert.Equal(new DateTime(2026, 1, 1), (DateTime)json["configTimeStamp"]);
        }
    }
}
