/*
 * Tests certificate validation through a stubbed certificate service, and the secure cache's
 * copying and renewal. Each test builds its subject directly or from a small service collection,
 * so no server is needed.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.DependencyInjection;
using SolralinAdapter.Cache;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using SolralinAdapter.TiCommunication.Validation;

public class CoreTests
{
    /// <summary>
    /// Stub that answers every verification with the given response; reading a card certificate is
    /// not supported.
    /// </summary>
    private class Connector(VerifyCertificateResponse answer) : ICertificateService
    {
        public Task<VerifyCertificateResponse> VerifyCertificate(VerifyCertificateRequest request) => Task.FromResult(answer);
        public Task<ReadCardCertificateResponse> GetCertificate(ReadCardCertificateRequest request) => throw new NotSupportedException();
    }

    private class RoleValidator(ICertificateService service) : X509CertificateValidatorBase(service, "1.2.3");

    [Fact]
    public async Task CertificateValidatorAcceptsOnlyValidStatusWithTheRole()
    {
        using var key = ECDsa.Create();
        using var cert = new CertificateRequest("CN=t", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
        // Each call wraps a new stub returning the given status and roles, so only a valid status
        // together with the required role 1.2.3 passes.
        Task Validate(VerifyCertificateStatus status, params string[] roles) =>
            new RoleValidator(new Connector(new VerifyCertificateResponse(status, roles, "4711"))).Validate(cert);

        await Validate(VerifyCertificateStatus.VALID, "1.2.3");
        await Assert.ThrowsAsync<ValidationException>(() => Validate(VerifyCertificateStatus.INVALID, "1.2.3"));
        await Assert.ThrowsAsync<ValidationException>(() => Validate(VerifyCertificateStatus.VALID, "9.9"));
    }

    [Fact]
    public async Task SecureCacheReturnsCopiesAndRenewsStaleOrOtherKeys()
    {
        var cache = new ServiceCollection().AddCacheServices().BuildServiceProvider().GetRequiredService<ISecureCacheProvider<GetJobnumberResponse>>();
        var calls = 0;
        // calls counts factory runs, so the job number shows which run produced the value: J1 for
        // the first, J2 for the second, and so on.
        Task<GetJobnumberResponse> Get(Func<GetJobnumberResponse, bool>? stale = null, params string[] key) =>
            cache.GetOrCreateAsync(() => Task.FromResult(new GetJobnumberResponse($"J{++calls}")), stale, key);

        var first = await Get();
        var second = await Get();
        Assert.Equal("J1", second.JobNumber);
        Assert.NotSame(first, second);
        // The predicate is a staleness check: false keeps the cached J1 and finds it, true treats
        // it as stale and finds nothing.
        Assert.True(cache.TryGetValue(_ => false, out _));
        Assert.False(cache.TryGetValue(_ => true, out _));
        // Declaring J1 stale makes the factory run again, giving J2; a different key then gets its
        // own entry J3, while the keyless entry still holds J2.
        Assert.Equal("J2", (await Get(r => r.JobNumber == "J1")).JobNumber);
        Assert.Equal("J3", (await Get(null, "card", "AUT")).JobNumber);
        Assert.Equal("J3", (await Get(null, "card", "AUT")).JobNumber);
        Assert.Equal("J2", (await Get()).JobNumber);
    }
}
